/*
 * Observer half of a notify pattern: it receives enum-keyed messages with an object payload and
 * tracks its subjects.
 */
using System;

namespace SBRunGame
{
    public interface ISBRunObserver
    {
        void Initialize(Object obj);
        void Release();
        void OnSubjectNotify(Enum notMsg, Object val);

        void AddSubject(ISBRunSubject subject);
        void RemoveSubject(ISBRunSubject subject);
    }
}

/*
 * Subject half of the pattern: registers observers and raises enum-keyed notifications with a
 * payload.
 */
using System;

namespace SBRunGame
{
    public interface ISBRunSubject
    {
        void Notify(Enum notMsg, Object val);

        void RemoveObserver(ISBRunObserver observer);
        void AddObserver(ISBRunObserver observer);
    }
}

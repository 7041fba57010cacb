using UnityEngine;

namespace SBRunGame
{
    public static class SBRunUtility
    {
        /// <summary>
        /// The first object of that name below root (root included); null when there is none.
        /// </summary>
        public static GameObject FindGameObject(GameObject root, string name, bool includeInactive)
        {
            foreach (var child in root.GetComponentsInChildren<Transform>(includeInactive))
            {
                if (child.name == name) return child.gameObject;
            }
            return null;
        }

        public static T FindGameObject<T>(GameObject root, string name, bool includeInactive) where T : Component
        {
            var go = FindGameObject(root, name, includeInactive);
            return go != null ? go.GetComponent<T>() : null;
        }
    }
}

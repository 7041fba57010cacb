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

        /// <summary>
        /// An id counts as set unless it is empty or "0".
        /// </summary>
        public static bool IsSettedID(string id)
        {
            return !string.IsNullOrEmpty(id) && id != "0";
        }

        /// <summary>
        /// NONE for a price type that is not a goods type.
        /// </summary>
        public static GOODS_TYPE GetGoodsType(string priceType)
        {
            GOODS_TYPE type;
            return System.Enum.TryParse(priceType, true, out type) ? type : GOODS_TYPE.NONE;
        }

        public static string GetGoodsIcon(GOODS_TYPE type)
        {
            return "icon_goods_" + type.ToString().ToLowerInvariant();
        }

        public static T FindGameObject<T>(GameObject root, string name, bool includeInactive) where T : Component
        {
            var go = FindGameObject(root, name, includeInactive);
            return go != null ? go.GetComponent<T>() : null;
        }
    }
}

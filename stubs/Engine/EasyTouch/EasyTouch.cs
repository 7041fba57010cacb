// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the gesture of the current frame. The host
// and the tests make gestures with Tap (not an EasyTouch API); a tap picks the first 2D collider
// under the point, seen through the main camera, and lasts one frame.
using System.Linq;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public EasyTouch.EvtType type;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaPinch;
        public GameObject pickedObject;
        public Camera pickedCamera;
        public bool isOverGui;
    }

    public class EasyTouch
    {
        public enum EvtType
        {
            None,
            On_SimpleTap,
            On_DoubleTap,
            On_LongTap,
        }

        static Gesture gesture = new Gesture();

        public static Gesture current
        {
            get { return gesture; }
        }

        /// <summary>Not an EasyTouch API: a finger taps the screen point; overGui says it touched the UI.</summary>
        public static void Tap(float x, float y, bool overGui)
        {
            EngineLoop.Later(() =>
            {
                var camera = Camera.main;
                var ray = camera.ScreenPointToRay(new Vector3(x, y, 0f));
                var hit = Physics2D.RaycastAll(ray.origin, ray.direction).FirstOrDefault();
                gesture = new Gesture
                {
                    type = EvtType.On_SimpleTap,
                    position = new Vector2(x, y),
                    pickedCamera = camera,
                    pickedObject = hit.transform != null ? hit.transform.gameObject : null,
                    isOverGui = overGui,
                };
                EngineLoop.Later(() => gesture = new Gesture(), Time.deltaTime / 2f);
            });
        }
    }
}

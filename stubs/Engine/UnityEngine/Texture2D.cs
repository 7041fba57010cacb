// Stand-in for UnityEngine.Texture and Texture2D: a blank placeholder of a size.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public int width;
        public int height;

        /// <summary>A missing art file's blank placeholder.</summary>
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format("Texture2D {0}x{1} {2}", width, height, name);
        }
    }
}

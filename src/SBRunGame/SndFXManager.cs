using DarkTonic.MasterAudio;

namespace Nexus
{
    /// <summary>
    /// The runner's sound effects, over MasterAudio.
    /// </summary>
    public class SndFXManager : MonoSingleton<SndFXManager>
    {
        public void PlayThrowObjectSnd()
        {
            MasterAudio.PlaySound("throw_object");
        }
    }
}

using System;

public class NexusAndroidPermission
{
    /// <summary>
    /// A runtime permission, with the text and picture that explain it to the player.
    /// </summary>
    [Serializable]
    public class DangerousPermission
    {
        public string informationLocalizeTextId;
        public string informationSpriteName;
    }
}

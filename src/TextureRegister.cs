using UnityEngine;

/// <summary>
/// One skin swap for SkinChanger: the animation signal eventName puts texture on slot slotName.
/// </summary>
[System.Serializable]
public class TextureRegister
{
    public string eventName;
    public string slotName;
    public Texture2D texture;
}

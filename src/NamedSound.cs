using UnityEngine;

/// <summary>
/// A named sound with alternative clips.
/// </summary>
[System.Serializable]
public struct NamedSound {
    public string name;                  // Whatever name you want to give your sound.
    public AudioClip[] clips;            // Array containing your different takes for this sound.
    /// <summary>
    /// Flag on the sound entry, read by SoundManager.
    /// </summary>
    public bool soundPauses;
}

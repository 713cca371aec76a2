/// <summary>
/// The sound clips by name; SoundManager looks each one up by this name.
/// </summary>
public enum eSoundClips
{
    Chichens_SFXv3_Curtain_LtoR,
    Chichens_SFXv3_Curtain_RtoL,
    Chichens_SFXv3_Flying_chest1,
    Chichens_SFXv3_New_Chichen,
    Chichens_SFXv3_Oh_oh_misc,
    Chichens_SFXv3_Tap_chichen2
}

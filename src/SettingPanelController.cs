/*
 * Binds the settings panel's toggles and sliders to the audio preferences: it loads the stored
 * values into the controls, then writes every change back through PreferenceHelper.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanelController : MonoBehaviour {

    public Toggle musicButton;
    public Toggle sfxButton;
    public Slider musicSlider;
    public Slider sfxSlider;    
    
    void Awake()
    {
        if(musicButton != null)
        {
            // The value is set before the listener is added, so loading the stored state does not
            // trigger a write back.
            musicButton.isOn = PreferenceHelper.MusicEnabled;
            musicButton.onValueChanged.AddListener(MusicValueChanged);
        }

        if(sfxButton != null)
        {
            sfxButton.isOn = PreferenceHelper.SfxEnabled;
            sfxButton.onValueChanged.AddListener(SfxValueChanged);
        }

        if(musicSlider != null)
        {
            musicSlider.value = PreferenceHelper.MusicVol;
            // The lambda drops the new value; MusicSliderChanged reads musicSlider.value itself.
            musicSlider.onValueChanged.AddListener((float f) =>
            {
                MusicSliderChanged();
            });
        }

        if (sfxSlider != null)
        {
            sfxSlider.value = PreferenceHelper.SfxVol;
            sfxSlider.onValueChanged.AddListener((float f) =>
            {
                SfxSliderChanged();
            });
        }
    }

    private void MusicValueChanged(bool newValue)
    {        
        PreferenceHelper.MusicEnabled = newValue;       
    }

    private void SfxValueChanged(bool newValue)
    {        
        PreferenceHelper.SfxEnabled = newValue;        
    }

    public void ResetSettings()
    {
        PreferenceHelper.ResetSettings();
    }

    public void MusicSliderChanged()
    {        
        // Music volume is pushed to the SoundManager at once. Sfx volume is only read by
        // SoundManager when a new sound starts, so sounds already playing keep their volume.
        PreferenceHelper.MusicVol = musicSlider.value;
        SoundManager.GetInstance().UpdateMusicVol();    
    }

    public void SfxSliderChanged()
    {        
        PreferenceHelper.SfxVol = sfxSlider.value;        
    }        
}

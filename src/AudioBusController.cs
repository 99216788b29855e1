/*
 * Binds a UI slider to a Wwise RTPC. Start loads the saved value into both the slider and the
 * engine. Each frame, Update compares the slider with the saved value and, when they differ,
 * pushes and saves it. Hovering scales the object by 1.1 and, if NeedToPlaySfx is set, starts a
 * test sound that stops on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AudioBusController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Slider slider;
    [SerializeField] private string RTPCName;

    public bool NeedToPlaySfx; 

    private Vector3 originalScale; 
    private void Start()
    {
        originalScale = transform.localScale;
        LoadSliderValues();
    }
    public void LoadSliderValues()
    {
        float value = AudioManager.Instance.LoadRTPCValue(RTPCName);
        if (slider == null)
        {
            // The slider may be a child not assigned in the inspector; if none is found, the saved
            // value is not applied.
            slider = GetComponentInChildren<Slider>();
        }

        if (slider != null)
        {
            slider.value = value;
            SetVolumeValue(value);
        }
    }
       
    void Update()
    {
        if (slider == null)
        {
            slider = GetComponentInChildren<Slider>();
        }
  
        if (slider != null && slider.gameObject.activeInHierarchy)
        {
            float sliderValue = slider.value;
            // Comparing against the saved value means only real changes are written, not one save
            // per frame.
            if (sliderValue != AudioManager.Instance.LoadRTPCValue(RTPCName))
            {
                SetVolumeValue(sliderValue);
                AudioManager.Instance.SaveRTPCValue(RTPCName, sliderValue);
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(NeedToPlaySfx == true)
        {
            AudioManager.Instance.SetSfxVolume.Post(this.gameObject);
        }
       
        transform.localScale = originalScale * 1.1f; 
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (NeedToPlaySfx == true)
        {
            AudioManager.Instance.StopSfxVolume.Post(gameObject);
        }

        transform.localScale = originalScale; 
    }

    void SetVolumeValue(float sliderValue)
    {
        AkSoundEngine.SetRTPCValue(RTPCName, sliderValue);
    }
}

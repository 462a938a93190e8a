/*
 * Handles an energy-drink button. A click spends one drink from the player's CharInventory to
 * refill stamina to its maximum. With no drinks left, it offers a rewarded video that adds
 * _addOnAdsAmount drinks. Update swaps the button icon every frame between the amount image and
 * the ads image, using the same ad checks as Click. In severalTimes mode, a counter saved in
 * PlayerPrefs limits how often a confirmation dialog comes before the video.
 */
using UnityEngine;
using UnityEngine.UI;



public class UseEnergetic : MonoBehaviour
{
    
    /// <summary>
    /// When false, the ad path is disabled in both Click and the icon choice in Update.
    /// </summary>
    public bool EnableRewardVideo;
    
    [SerializeField] private Image _amountImage;
    /// <summary>
    /// The number of clicks, counted across sessions, that show the confirmation dialog before the
    /// video is offered directly.
    /// </summary>
    [SerializeField] private int _showAmount;
    [SerializeField] private int _addOnAdsAmount;
    [SerializeField] private Sprite _roundSprite;
    [SerializeField] private Image _adsImage;
    [SerializeField] private ShowADSType _showAdsType = ShowADSType.always;

    private CharInventory _characterInventory;
    private Text _amountText;

    private const string _showedAllertAmount = "ShowedAllertAmount";
    private int CurrentShowAllertAmount
    {
        // Stored in PlayerPrefs so the count survives restarts; it reads 0 before the first save.
        get => PlayerPrefs.GetInt(_showedAllertAmount, 0);
        set => PlayerPrefs.SetInt(_showedAllertAmount, value);
    }
    
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(Click);
        _amountText = GetComponentInChildren<Text>();
    }
    
    /// <summary>
    /// Looks up the player whenever the button is enabled. Click and Update retry if it is still
    /// missing.
    /// </summary>
    private void OnEnable()
    {
        FindPlayer();
    }

    private void FindPlayer()
    {
        // Returns null when no active object carries the tag, which leaves the inventory null
        // until a later retry.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            _characterInventory = player.GetComponent<CharInventory>();
        }
    }

    private void Click()
    {
        if (_characterInventory == null) FindPlayer();
        if (_characterInventory == null) return;
        if (_characterInventory.EnergyDrink > 0) 
        {
            // A drink is spent only when stamina is below its maximum, so a press at full stamina
            // keeps the drink.
            if (CharParameters_Kostil.inst.tpc.staminaParam < CharParameters_Kostil.inst.Max_stamina)
            {
                _characterInventory.EnergyDrink--;
                CharParameters_Kostil.inst.tpc.staminaParam = CharParameters_Kostil.inst.Max_stamina;
            }
        }
        else
        {
            // All three conditions must hold or the click does nothing. Update uses the same test,
            // so the ads icon shows only when a click would start a video.
            if (EnableRewardVideo == false || AdsManager.IsInternetConection() == false || AdsManager.IsReadyRewardedVideoStatic() == false) return;
            switch (_showAdsType)
            {
                case ShowADSType.always:
                    AdsManager.Instance.ShowRewardedVideo(() =>
                    {
                        MediatorUnityAnalytics.ClickButton("RV_Get_Enegry_Drink");
                        MediatorUnityAnalytics.ShowRewardedVideo();
                        OnSuccess(true);
                    });
                    break;
                case ShowADSType.severalTimes:

                    // The counter rises before the dialog opens, so a declined dialog still
                    // counts. With _showAmount 3, clicks 1 to 3 show the dialog and later clicks
                    // go straight to the video.
                    if (CurrentShowAllertAmount < _showAmount)
                    {
                        CurrentShowAllertAmount++;
                        DialogWindowExpPoint.Show(XLocalization.Get("ads_get_energy_drink"),
                            delegate
                            {
                                AdsManager.Instance.ShowRewardedVideo(() =>
                                {
                                    MediatorUnityAnalytics.ClickButton("RV_Get_Enegry_Drink");
                                    MediatorUnityAnalytics.ShowRewardedVideo();
                                    OnSuccess(true);
                                });
                            }, null);
                    }
                    else
                    {
                        AdsManager.Instance.ShowRewardedVideo(() =>
                        {
                            MediatorUnityAnalytics.ClickButton("RV_Get_Enegry_Drink");
                            MediatorUnityAnalytics.ShowRewardedVideo();
                            OnSuccess(true);
                        });
                    }
                    break;
            }
        }
    }
    private void OnSuccess(bool success)
    {
        // Every callback shown passes true, so a finished video always grants drinks.
        if (success) AddEnergetic();
    }
    private void AddEnergetic()
    {
        // For example, with _addOnAdsAmount 2, an empty inventory goes from 0 to 2 drinks.
        _characterInventory.EnergyDrink += _addOnAdsAmount;
    }
    /// <summary>
    /// Spends a drink without the stamina check that Click makes.
    /// </summary>
    private void UseEnergeticKit()
    {
        _characterInventory.EnergyDrink--;
        Restore();
    }
    private void Restore()
    {
        CharParameters_Kostil.inst.tpc.staminaParam = CharParameters_Kostil.inst.Max_stamina;
    }
    private void Update()
    {
        if (_characterInventory == null) FindPlayer();
        if (_characterInventory == null) return;
        
        // Having drinks always shows the amount icon. With none, the ads icon appears only when a
        // video can actually be shown.
        if (_characterInventory.EnergyDrink > 0) ShowAmount();
        else 
        {
            if (EnableRewardVideo == false || AdsManager.IsInternetConection() == false || AdsManager.IsReadyRewardedVideoStatic() == false)
            {
                ShowAmount();  
            }
            else
            {
                ShowAdsImage();
            }
        }
    }
    private void ShowAdsImage()
    {
        // The two images are toggled opposite each other, and nothing changes when _amountImage is
        // unassigned.
        if (_amountImage != null)
        {
            _amountImage.gameObject.SetActive(false);
            _adsImage.gameObject.SetActive(true);
        }
    }
    private void ShowAmount()
    {
        if (_amountImage != null)
        {
            _amountImage.gameObject.SetActive(true);
            _adsImage.gameObject.SetActive(false);
        }
    }
}

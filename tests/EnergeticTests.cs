using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class EnergeticTests : SceneTest
{
    private readonly CharInventory _inventory;
    private readonly GTAThirdPersonCharacter _character;
    private readonly UseEnergetic _button;
    private readonly Image _amountImage, _adsImage;

    public EnergeticTests()
    {
        // The ad flags are static, so they are set false again before each test.
        AdsManager.Connected = AdsManager.VideoLoaded = false;
        _inventory = Make<CharInventory>("Player");
        _button = Make<UseEnergetic>("DrinkButton");
        _inventory.gameObject.tag = "Player";
        _character = _inventory.gameObject.AddComponent<GTAThirdPersonCharacter>();
        CharParameters_Kostil parameters = _inventory.gameObject.AddComponent<CharParameters_Kostil>();
        parameters.tpc = _character;
        parameters.Max_stamina = 100;
        _button.gameObject.AddComponent<Button>();
        Make<Text>("Amount", _button.gameObject);
        _amountImage = Make<Image>("AmountImage", _button.gameObject);
        _adsImage = Make<Image>("AdsImage", _button.gameObject);
        Engine.Set(_button, "_amountImage", _amountImage);
        Engine.Set(_button, "_adsImage", _adsImage);
        // A played video grants 3 drinks. With severalTimes, the test below expects the dialog on
        // two taps and a straight video on the third.
        Engine.Set(_button, "_addOnAdsAmount", 3);
        Engine.Set(_button, "_showAmount", 2);
        Engine.Tick(1);
    }

    private void Tap() => _button.GetComponent<Button>().onClick.Invoke();

    private void VideoCanPlay() => _button.EnableRewardVideo = AdsManager.Connected = AdsManager.VideoLoaded = true;

    [Fact]
    public void TapSpendsDrinkOnlyBelowMaxStamina()
    {
        // With two drinks at stamina 10, the first tap spends one and raises stamina to
        // Max_stamina 100. The second tap finds stamina full and spends none.
        _inventory.EnergyDrink = 2;
        _character.staminaParam = 10;
        Tap();
        Assert.Equal((1, 100f), (_inventory.EnergyDrink, _character.staminaParam));
        Tap();
        Assert.Equal(1, _inventory.EnergyDrink);
    }

    [Fact]
    public void AlwaysPlaysVideoAndAddsDrinks()
    {
        VideoCanPlay();
        Tap();
        Assert.Equal(3, _inventory.EnergyDrink);
    }

    /// <summary>
    /// Each row turns off exactly one of the three conditions; with no drinks to start, the count
    /// must stay 0.
    /// </summary>
    [Theory]
    [InlineData(false, true, true)]
    [InlineData(true, false, true)]
    [InlineData(true, true, false)]
    public void TapDoesNothingWithoutFlagConnectionOrVideo(bool enabled, bool connected, bool loaded)
    {
        _button.EnableRewardVideo = enabled;
        AdsManager.Connected = connected;
        AdsManager.VideoLoaded = loaded;
        Tap();
        Assert.Equal(0, _inventory.EnergyDrink);
    }

    [Fact]
    public void SeveralTimesAsksUntilShowAmountThenPlaysStraightAway()
    {
        VideoCanPlay();
        Engine.Set(_button, "_showAdsType", ShowADSType.severalTimes);
        Tap();
        Assert.Equal(XLocalization.Get("ads_get_energy_drink"), DialogWindowExpPoint.Inst.GetComponentInChildren<Text>().text);
        // Buttons come in child order, Yes then No, as DialogWindowExpPoint.Awake adds them, so
        // index 1 is No.
        DialogWindowExpPoint.Inst.GetComponentsInChildren<Button>()[1].onClick.Invoke();
        Assert.Equal(0, _inventory.EnergyDrink);

        Tap();
        DialogWindowExpPoint.Inst.GetComponentsInChildren<Button>()[0].onClick.Invoke();
        Assert.Equal(3, _inventory.EnergyDrink);
        Assert.False(DialogWindowExpPoint.Inst.gameObject.activeSelf);

        _inventory.EnergyDrink = 0;
        Tap();
        Assert.Equal(3, _inventory.EnergyDrink);
        Assert.False(DialogWindowExpPoint.Inst.gameObject.activeSelf);
    }

    [Fact]
    public void FramesRunWhileNoPlayerIsTagged()
    {
        // With no player found, a frame must still run without throwing, together with a second
        // button that has no icons set. The test has no assertion.
        _inventory.gameObject.tag = "Untagged";
        Make<UseEnergetic>("OtherButton").gameObject.AddComponent<Button>();
        Engine.Tick(1);
    }

    [Fact]
    public void IconShowsAdsOnlyWhenTapWouldPlayVideo()
    {
        Assert.True(_amountImage.gameObject.activeSelf && !_adsImage.gameObject.activeSelf);
        VideoCanPlay();
        Engine.Tick(1);
        Assert.True(_adsImage.gameObject.activeSelf && !_amountImage.gameObject.activeSelf);
        // Holding a drink switches the icon back to the amount, even though a video could play.
        _inventory.EnergyDrink = 1;
        Engine.Tick(1);
        Assert.True(_amountImage.gameObject.activeSelf && !_adsImage.gameObject.activeSelf);
    }
}

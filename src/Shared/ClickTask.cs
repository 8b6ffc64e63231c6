namespace Shared
{
    /// <summary>
    /// What a CustomButton does when pressed; the numbers are the ones the buttons pass.
    /// </summary>
    public enum ClickTask
    {
        NextLevel = 0,
        RestartLevel = 1,
        Share = 2,
        BackKey = 3,
        PrevClick = 4,
        ReinitializeGame = 5,
        NextClick = 6,
        SkipLevel = 7,
        SetLevelSelect = 8,
        LevelPage = 9,
        LevelSelect = 10,
        Settings = 11,
        Sound = 12,
        Music = 13,
        Back = 14,
        GamePlay = 15,
        FreeCoins = 16,
        RemoveAddsTask = 17,
        BuyCoinsScreen = 18,
        GameSettingBackKey = 50,
        GameSelect = 51,
        SettingsFromSummary = 52
    }
}

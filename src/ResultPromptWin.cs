/// <summary>
/// Shown at the exit: the run's collected citizens are unlocked and currency and items saved.
/// </summary>
public class ResultPromptWin : ResultPromptFail
{
    private void Start()
    {
        Manager<CitizenManager>.Instance.UnlockCollectedCitizens();
        Manager<ScoreManager>.Instance.SaveCurrency();
        Manager<InventoryManager>.Instance.SaveItems();
    }
}

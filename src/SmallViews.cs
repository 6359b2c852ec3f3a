using UI;

/// <summary>
/// Shown under the loading bar before the story or home.
/// </summary>
public class PreStoryScreen : View
{
}

public class ShopSponsorPrompt : View
{
    public override void Back()
    {
        UIManager.CloseView(this);
    }
}

public class PermissionRequestPrompt : View
{
    public override void Back()
    {
        UIManager.CloseView(this);
    }
}

public class PauseMenuPrompt : View
{
    public override void Back()
    {
        UIManager.CloseView(this);
    }
}

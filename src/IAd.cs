/// <summary>
/// An ad that AdMobManager can show once it is loaded.
/// </summary>
public interface IAd
{
    bool IsLoaded();
    void Show();
}

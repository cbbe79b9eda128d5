/// <summary>
/// A panel or canvas that can be shown and hidden; reached through Send on its GameObject.
/// </summary>
public interface IUIController
{
    void Show();

    void Hide(bool animated = true);
}

/// <summary>
/// The program's root object: it runs the coroutines that must outlive any view, and loads the
/// player's profile on Start.
/// </summary>
public class Universe : Manager<Universe> {
    void Start() {
        Preference.Load();
    }
}

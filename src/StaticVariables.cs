/// <summary>
/// Values shared between the game's scripts. PivotChange is the camera pivot, 0 to 3, that the
/// camera button steps through.
/// </summary>
public class StaticVariables {
    public static int PivotChange;

    public static void reset()
    {
        PivotChange = 0;
    }
}

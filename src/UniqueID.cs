/// <summary>
/// Returns increasing ulong ids from one static counter, starting at 1.
/// </summary>
public class UniqueID {
    private static ulong _id = 0;
    public static ulong NPCTempID() {
        return ++_id;
    }
}

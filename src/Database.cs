/*
 * Shares the single new-character config and packs an ID and a level into one 64-bit key.
 */
using ProtoCmd;

public class Database
{
    public static NewCharConfig newCharConfig = new NewCharConfig();

    public static ulong UniqueID(int id, int level)
    {
        // The ID goes in the high 32 bits and the level in the low 32; for example, id 3 and level
        // 2 give 12884901890.
        return ((ulong)id) << 32 | (ulong)level;
    }

    public void LoadSkillData()
    {
    }
}

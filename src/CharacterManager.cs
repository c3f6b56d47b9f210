/*
 * Keeps one lazily created registry of entries keyed by their UlongID. Per-second ticks, skill
 * updates and skill clearing are passed on to every stored entry in the order that
 * dic.ValueOneList yields them.
 */
using System.Collections.Generic;

public class CharacterManager : Manager<ulong, EntryPK>
{
    private static CharacterManager _instance;
    public static CharacterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access to Instance; no instance exists before that.
                _instance = new CharacterManager();
            }
            return _instance;
        }
    }

    ~CharacterManager()
    {
        this.clear();
    }

    public override void addEntry(EntryPK user)
    {
        // removeEntry and getEntry look entries up by the same UlongID, so an entry's ID must not
        // change while it is stored.
        this.Add(user.UlongID, user);
    }

    public override void removeEntry(EntryPK user)
    {
        this.Remove(user.UlongID);
    }

    public override EntryPK getEntry(ulong id)
    {
        return getTValue(id);
    }

    public void oneSecUpdate()
    {

        foreach (EntryPK pk in dic.ValueOneList)
        {
            pk.oneSecUpdate();
        }
    }

    public void skillsUpdate()
    {
        foreach (EntryPK pk in dic.ValueOneList)
        {
            pk.skillsUpdate();
        }
    }
    public void cleanAllSkill()
    {
        foreach (EntryPK pk in dic.ValueOneList)
        {
            // Reaches through each entry's skillM, so every stored entry must have a non-null
            // skill manager.
            pk.skillM.cleanSkill();
        }
    }
}

/*
 * Loads the shipped Configur data and checks that its tables point at each other: levels, items,
 * special items, skills, props, shop entries, tips and language lookups. It then round-trips a
 * GameSave and a MainCharacter through PlayerPrefsX and checks that XMLParser reads numbers the
 * same way under any culture. It also checks that loading a missing or unparsable key gives null.
 * Each test that touches Configur or saves calls LoadConfigur first, which resets GameRun so
 * static state and the PlayerPrefs folder start fresh.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

// The shipped Configur data, and saves kept through PlayerPrefsX.
public class DataTests
{
    private static Configur LoadConfigur()
    {
        // Puts statics back and points PlayerPrefs at an emptied temp folder, so no save or
        // listener from an earlier test is seen.
        GameRun.Reset();
        Configur c = Resources.Load("Configur") as Configur;
        // init() runs before any of the static Configur lookups below are used.
        c.init();
        return c;
    }

    private static void SetField(object o, string name, object value)
    {
        // Writes the private field directly and skips the property setter; a misspelled name makes
        // GetField return null and the call throw.
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
    }

    [Fact]
    public void ConfigurInitReadsTheShippedData()
    {
        Configur c = LoadConfigur();

        Assert.NotNull(Configur.getLevel(0));
        Assert.NotNull(Configur.getLevel(1));
        Assert.Equal(3, Configur.getLevel(2).Stars.Count);
        // The field asks for items "0001".."00NN" and special items "9000_1".."900N_1".
        for (int i = 1; i <= Configur.itemDic.Count; i++)
        {
            // The loop expects item ids to run contiguously from 1 up to the dictionary's count,
            // e.g. 12 becomes "0012".
            Assert.NotEmpty(Configur.getItem(i.ToString("D4")).ValueList);
        }
        for (int i = 0; i < Configur.sItemDic.Count; i++)
        {
            // Index and type must line up: i = 2 asks for "9002_1" and expects (Enum_MeiObj)2.
            Assert.Equal((Enum_MeiObj)i, Configur.getSItem("900" + i + "_1").Type);
        }
        foreach (int id in new int[] { 900, 901, 902, 904, 1009 })
        {
            Assert.NotNull(Configur.getSkill(id, 1));
        }
        foreach (PropData p in c.PropList)
        {
            Assert.NotNull(Configur.getSkill(p.SkillID, p.SkillLv));
        }
        foreach (LevelData l in c.LevelList)
        {
            // Gathers the boss skills and the three click skills into one list, so a single check
            // covers every skill a level names.
            new List<CellSkill>(l.BossSkills) { l.ClickOkTime, l.ClickOkGold, l.ClickErrorTime }
                .ForEach(s => Assert.NotNull(Configur.getSkill(s.Id, s.Lv)));
            // Entries of -1 are skipped; every other id must name a prop.
            l.LevelSkills.FindAll(id => id != -1).ForEach(id => Assert.NotNull(Configur.getProp(id)));
        }
        foreach (SMeiObjData s in c.SitemList)
        {
            s.BoxList.ForEach(b => Assert.NotNull(Configur.getSkill(b.CellSkill.Id, b.CellSkill.Lv)));
        }
        c.EnergyList.ForEach(e => Assert.NotNull(Configur.getSkill(e.FSkillId, e.FSkillLv)));
        foreach (ShopData s in c.ShopItemList)
        {
            // Shop ids must have exactly four digits: 1001 passes, 999 and 10001 fail.
            Assert.Equal(4, s.Id.ToString().Length);
            Assert.NotNull(Configur.getProp(s.Objid));
        }
        c.tipTrick.ForEach(t => Assert.NotNull(Configur.languageDic.FindOne(t)));

        // Lookups work from either language's text: the English "Full" asked for China gives the
        // Chinese, and Default gives the Chinese too.
        Assert.Equal("充满", Configur.getLanguage("充满", Enum_Language.China));
        Assert.Equal("Full", Configur.getLanguage("充满", Enum_Language.English));
        Assert.Equal("充滿", Configur.getLanguage("充满", Enum_Language.ChinaFan));
        Assert.Equal("充满", Configur.getLanguage("Full", Enum_Language.China));
        Assert.Equal("充满", Configur.getLanguage("充满", Enum_Language.Default));
    }

    [Fact]
    public void GameSaveComesBack()
    {
        LoadConfigur();
        GameSave gs = new GameSave();
        gs.IsFirstPlay = false;
        gs.Energys = new bool[] { true, false, true };
        // The setters of these also relabel the menus, which this test does not load.
        SetField(gs, "_language", Enum_Language.ChinaFan);
        SetField(gs, "_isSound", false);
        SetField(gs, "_isSoundBg", false);
        // Saved under the key "GS", which the next line reads back.
        GameSave.saveGameSave();

        GameSave back = PlayerPrefsX.LoadData<GameSave>("GS");

        Assert.NotSame(gs, back);
        // The loaded object, not gs, ends up as the singleton instance.
        Assert.Same(back, SingletonT<GameSave>.Instance);
        Assert.False(back.IsFirstPlay);
        Assert.Equal(Enum_Language.ChinaFan, back.Language);
        Assert.False(back.IsSound);
        Assert.False(back.IsSoundBg);
        Assert.Equal(new bool[] { true, false, true }, back.Energys);
    }

    [Fact]
    public void MainCharacterComesBack()
    {
        LoadConfigur();
        MainCharacter mc = MainCharacter.create(2, true);
        mc.Hp = 3;
        mc.LevelProcess = 2;
        mc.LastUpdateHPTime = 123456;
        mc.AddGameItem(201, 2);
        // Level 0 saved with score 1500 and 3 stars, read back at the end.
        mc.levelSaveDic.Add(0, LevelLogic.create(0, 1500, 3));
        mc.InductDoneMap.Add(2, 1);
        mc.RequestDoneMap.Add("req1", 1);
        MainCharacter.saveMainChar();

        MainCharacter back = PlayerPrefsX.LoadData<MainCharacter>("MC" + MainCharacter.saveKey);
        // Skills are rebuilt from items and props after loading; the skillM checks below depend on
        // this call.
        back.updatePropAndSkill();

        Assert.NotSame(mc, back);
        Assert.Equal(2, back.CurHeroID);
        Assert.Equal(600, back.Gold);
        Assert.Equal(3, back.Hp);
        Assert.Equal(2, back.LevelProcess);
        Assert.Equal(123456UL, back.LastUpdateHPTime);
        Assert.Equal(1, back.itemM.getEntry(2).Count);
        // The 2 items added on top of the 4 the new character holds give 6.
        Assert.Equal(6, back.itemM.getEntry(201).Count);
        Assert.Equal(4, back.itemM.dic.Count);
        Assert.Equal(1500, back.levelSaveDic.FindOne(0).Score);
        Assert.Equal(3, back.levelSaveDic.FindOne(0).Star);
        Assert.Equal(1, back.InductDoneMap.FindOne(2));
        Assert.True(back.RequestDoneMap.ContainsKey("req1"));
        Assert.NotNull(back.skillM.getEntry(Configur.getProp(2).SkillID));
        Assert.NotNull(back.skillM.getEntry(201));
    }

    [Fact]
    public void XmlNumbersReadWithADotDecimalAndZeroWhenAbsent()
    {
        XMLParser xml = new XMLParser();
        xml.initXMLData("<level id=\"3\" time=\"1.5\"/>");
        XmlNode node = xml.getRootNode("level");
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under a decimal comma, a culture-following parse would not read "1.5" as 1.5, so the
        // next assert requires a culture-independent parse.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");     // a decimal comma
        try
        {
            Assert.Equal((3, 1.5f), (xml.getNodePropInt(node, "id"), xml.getNodePropFloat(node, "time")));
            // Absent attributes give 0 instead of throwing.
            Assert.Equal((0, 0f), (xml.getNodePropInt(node, "star"), xml.getNodePropFloat(node, "speed")));
        }
        finally
        {
            // Restored in finally so later tests on this thread do not run under de-DE.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void LoadDataOfAMissingOrBrokenKeyIsNull()
    {
        LoadConfigur();
        Assert.Null(PlayerPrefsX.LoadData<GameSave>("never saved"));
        // Text that is not valid JSON under a key must also give null, not an exception.
        PlayerPrefs.SetString("broken", "{not json");
        Assert.Null(PlayerPrefsX.LoadData<MainCharacter>("broken"));
    }
}

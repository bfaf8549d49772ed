/*
 * Reads the player's balance tables from text assets in Resources and hands the parsed values to
 * HoldBowState, BuffAttributes, the skill tree and the skill manager. Every table has one
 * comma-separated record per line, and its first line is skipped. SetPlayerAttribute is the only
 * public entry point. Each loader checks exact row and column counts and throws IOException on a
 * mismatch. It catches every exception, logs it and returns false, so a missing asset (a null
 * TextAsset) or a bad number ends as false rather than a throw.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class PlayerFileReader {

    private const string PLAYER_ARROW_FILE_NAME = "Player_Arrow";
    private const string PLAYER_BUFF_FILE_NAME = "Player_Buff";
    private const string PLAYER_COMBAT_SKILL_FILE_NAME = "Player_Combat_Skill";
    private const string PLAYER_EXPERIENCE_FILE_NAME = "Player_Experience";
    private const string PLAYER_PASSIVE_SKILL_FILE_NAME = "Player_Passive_Skill";

    private static bool SetArrowAttribute()
    {
        try
        {
            char[] delemiters1 = { '\n' };
            TextAsset textAsset = Resources.Load(PLAYER_ARROW_FILE_NAME) as TextAsset;
            // Trimming the whole text drops trailing newlines, so no empty last row is counted. A
            // '\r' left by CRLF line endings is removed by the per-row Trim below.
            var rows = textAsset.text.Trim().Split(delemiters1);

            // The file must hold one header line plus four arrow rows. Column 0 of each row is not
            // read.
            if (rows.Length != 5)
            {
                throw new IOException("Wrong data length");
            }

            float[] arrowAttackRate_L1 = new float[4];
            float[] arrowSpeed_L1 = new float[4];


            for (int i = 0; i < rows.Length - 1; ++i)
            {
                char[] delemiters2 = { ',' };
                var columns = rows[i + 1].Trim().Split(delemiters2);
                if (columns.Length != 3)
                {
                    throw new IOException("Wrong data length");
                }
                // InvariantCulture makes '.' the decimal separator whatever the device locale is.
                arrowAttackRate_L1[i] = float.Parse(columns[1], CultureInfo.InvariantCulture);
                arrowSpeed_L1[i] = float.Parse(columns[2], CultureInfo.InvariantCulture);
            }

            HoldBowState.InitializeArrow(arrowSpeed_L1, arrowAttackRate_L1);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;
        }
        return true;
    }


    private static bool SetBuffAttribute()
    {
        try
        {
            char[] delemiters1 = { '\n' };
            TextAsset textAsset = Resources.Load(PLAYER_BUFF_FILE_NAME) as TextAsset;
            var rows = textAsset.text.Trim().Split(delemiters1);

            // The file must hold one header line plus three groups of five rows each.
            if (rows.Length != 16)
            {
                throw new IOException("Wrong data length");
            }

            float[][] attackBuff = new float[3][];
            float[][] defenseBuff = new float[3][];
            for (int group = 0; group < 3; ++group)
            {
                // Slot 0 of each per-level array stays 0, and the group's five rows fill slots 1
                // to 5.
                attackBuff[group] = new float[6];
                defenseBuff[group] = new float[6];

                for (int i = 0; i < 5; ++i)
                {
                    // Row i of a group sits at line 1 + group*5 + i, e.g. group 2 row 0 is line 11.
                    int lineIndex = i + 1 + group * 5;

                    char[] delemiters2 = { ',' };
                    var columns = rows[lineIndex].Trim().Split(delemiters2);
                    if (columns.Length != 4)
                    {
                        throw new IOException("Wrong data length");
                    }
                    attackBuff[group][i + 1] = float.Parse(columns[2], CultureInfo.InvariantCulture);
                    defenseBuff[group][i + 1] = float.Parse(columns[3], CultureInfo.InvariantCulture);
                }
            }

            // The first two groups supply both their attack and defense arrays, and the third
            // supplies only its defense array.
            BuffAttributes.Init(attackBuff[0], defenseBuff[0], attackBuff[1], defenseBuff[1], defenseBuff[2]);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;
        }
        return true;
    }

    private static bool SetExperience()
    {
        try
        {
            char[] delemiters1 = { '\n' };
            TextAsset textAsset = Resources.Load(PLAYER_EXPERIENCE_FILE_NAME) as TextAsset;
            var rows = textAsset.text.Trim().Split(delemiters1);

            // If the world or player is not set up yet, the resulting exception is caught below
            // and the load returns false.
            SkillManager skillManager = MonoInstance<World>.instance.player.skillManager;

            // The file must hold one header line plus 61 values, which are stored at indices 0 to
            // 60.
            if (rows.Length != 62)
            {
                throw new IOException("Wrong data length");
            }

            int[] experienceArr = new int[61];           

            for (int i = 0; i < rows.Length - 1; ++i)
            {
                char[] delemiters2 = { ',' };
                var columns = rows[i + 1].Trim().Split(delemiters2);
                if (columns.Length != 2)
                {
                    throw new IOException("Wrong data length");
                }
                experienceArr[i] = int.Parse(columns[1]);
            }
            skillManager.SetLevelUpExperience(experienceArr);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;
        }
        return true;
    }


    public static bool SetPlayerAttribute()
    {
        // The && chain fixes the order as arrow, buff, skill, experience, and it skips the
        // remaining loaders once one returns false.
        return SetArrowAttribute() && SetBuffAttribute() && SetSkill() && SetExperience();
    }

    
    private static bool SetSkill()
    {
        try
        {
            char[] delemiters1 = { '\n' };
            TextAsset textAsset1 = Resources.Load(PLAYER_COMBAT_SKILL_FILE_NAME) as TextAsset;
            var combatRows = textAsset1.text.Trim().Split(delemiters1);
            char[] delemiters2 = { '\n' };
            TextAsset textAsset2 = Resources.Load(PLAYER_PASSIVE_SKILL_FILE_NAME) as TextAsset;
            var passiveRows = textAsset2.text.Trim().Split(delemiters2);

            // The combat file needs a header plus 9 skills × 5 levels, which is 46 lines. The
            // passive file needs a header plus 6 skills × 5 levels, which is 31 lines.
            if (combatRows.Length != 46 || passiveRows.Length != 31)
            {
                throw new IOException("Wrong data length");
            }

            SkillTree skillTree = MonoInstance<World>.instance.player.skillManager.skillTree;

            for (int skillIndex = 0; skillIndex < 9; ++skillIndex)
            {
                string name = string.Empty;
                string description = string.Empty;
                float[] attackPower = new float[6];
                int[] attackPowerConsume = new int[6];
                float[] incAttackPower = new float[6];
                int[] incAttackPowerConsume = new int[6];
                float[] coolDownTime = new float[6];
                int[] manaConsume = new int[6];

                for (int i = 0; i < 5; ++i)
                {
                    int lineIndex = i + 1 + skillIndex * 5;

                    char[] delemiters3 = { ',' };
                    var columns = combatRows[lineIndex].Trim().Split(delemiters3);
                    if (columns.Length != 9)
                    {
                        throw new IOException("Wrong data length");
                    }
                    // Name and description are overwritten on each of the five rows, so the last
                    // row's values are the ones stored. A '#' in the description becomes a comma,
                    // since a raw comma would split the field.
                    name = columns[0].ToUpper();
                    description = columns[7].Replace('#', ',');
                    attackPower[i + 1] = float.Parse(columns[2], CultureInfo.InvariantCulture);
                    incAttackPower[i + 1] = float.Parse(columns[3], CultureInfo.InvariantCulture);
                    attackPowerConsume[i + 1] = int.Parse(columns[6]);
                    coolDownTime[i + 1] = float.Parse(columns[5], CultureInfo.InvariantCulture);
                    manaConsume[i + 1] = int.Parse(columns[4]);
                    incAttackPowerConsume[i + 1] = int.Parse(columns[8]);
                }
                // Skills are laid out as three routes of three, with route skillIndex / 3 and slot
                // skillIndex % 3. For example, skill 7 goes to routes[2][1].
                skillTree.combatSkills.routes[skillIndex / 3][skillIndex % 3].SetNode(name, description, attackPower, attackPowerConsume,
                                                                      coolDownTime, manaConsume, 
                                                                      incAttackPower, incAttackPowerConsume);
            }


            for (int skillIndex = 0; skillIndex < 6; ++skillIndex)
            {
                string name = string.Empty;
                string description = string.Empty;
                float[] percentage = new float[6];
                int[] consume = new int[6];
                int[] upgradeConsume = new int[6];

                // Only percentage gets a nonzero slot 0, set to 1. The other level-0 slots stay 0.
                percentage[0] = 1;
                for (int i = 0; i < 5; ++i)
                {
                    int lineIndex = i + 1 + skillIndex * 5;

                    char[] delemiters3 = { ',' };
                    var columns = passiveRows[lineIndex].Trim().Split(delemiters3);
                    if (columns.Length != 6)
                    {
                        throw new IOException("Wrong data length");
                    }
                    name = columns[0].ToUpper();
                    description = columns[4].Replace('#', ',');
                    percentage[i + 1] = float.Parse(columns[2], CultureInfo.InvariantCulture);
                    consume[i + 1] = int.Parse(columns[3]);
                    upgradeConsume[i + 1] = int.Parse(columns[5]);

                }
                skillTree.passiveSkills[skillIndex].SetNode(name, description, percentage, consume, upgradeConsume);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;

        }
        return true;
    }
}

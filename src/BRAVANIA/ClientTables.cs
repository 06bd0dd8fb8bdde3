/*
 * Loads the client's tab-separated tables into lookup singletons. Each table builds itself the
 * first time its Instance is read, by calling Load with its fixed path. Load clears the table,
 * takes rows from ClientTableReader, converts each cell by column position and stores the item by
 * id. AnimationEffectTable is the exception: it keeps every row of an id in a list. Missing or
 * unreadable cells mostly read as zero or empty, so short rows still load. Lookups differ on an
 * unknown id: the result may be null, a new item with empty lists, or a default value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using BRAVANIA.Data;

namespace BRAVANIA
{
    namespace Data
    {
        /// <summary>
        /// Reads the client's own tables: text files under Resources/Tables/client, one row a line,
        /// columns split by tabs; the first line names the columns, and lines starting with '#'
        /// are skipped. A missing table is logged and stays empty.
        /// </summary>
        internal static class ClientTableReader
        {
            public static List<string[]> Read(string path)
            {
                List<string[]> rows = new List<string[]>();
                // Resources.Load takes the path without its extension, so "Tables/client/icon"
                // finds icon.txt as a TextAsset.
                TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
                if (null == asset)
                {
                    Logger.LogError("Read table error, no this table: {0}", path);
                    return rows;
                }
                string[] lines = asset.text.Split('\n');
                // Starting at 1 skips the header line. Its column names are not read, so each
                // column is identified only by its position.
                for (int i = 1; i < lines.Length; i++)
                {
                    // Strips the '\r' of CRLF files so that it does not end up in the last cell.
                    string line = lines[i].TrimEnd('\r');
                    // A line made only of tabs is not empty, so it becomes a row of empty cells
                    // that reads as id 0.
                    if (line.Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    rows.Add(line.Split('\t'));
                }
                return rows;
            }

            public static string Str(string[] row, int i)
            {
                // A cell past the end of a short row reads as empty, and every other reader builds
                // on this.
                return i < row.Length ? row[i] : string.Empty;
            }

            public static int Int(string[] row, int i)
            {
                int v;
                // "12" gives 12. A non-integer such as "1.5", an empty cell or a missing cell
                // gives 0.
                return i < row.Length && int.TryParse(row[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }

            public static float Float(string[] row, int i)
            {
                float v;
                // The invariant culture makes "0.5" parse on any machine locale, while "0,5" fails
                // and gives 0.
                return i < row.Length && float.TryParse(row[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
            }

            public static bool Bool(string[] row, int i)
            {
                // Any non-zero integer is true. Text such as "true" fails to parse and reads as
                // false.
                return Int(row, i) != 0;
            }

            /// <summary>
            /// "x,y,z"; an empty cell is the zero vector.
            /// </summary>
            public static Vector3 Vec3(string[] row, int i)
            {
                string[] parts = Str(row, i).Split(',');
                // "1,2" has only two parts and gives the zero vector. Parts after the third are
                // ignored.
                if (parts.Length < 3)
                {
                    return Vector3.zero;
                }
                // Unlike the other readers, a part that is not a number throws a FormatException
                // instead of reading as 0.
                return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
            }

            /// <summary>
            /// "a;b;c"; an empty cell is an empty list.
            /// </summary>
            public static List<string> List(string[] row, int i)
            {
                List<string> list = new List<string>();
                foreach (string s in Str(row, i).Split(';'))
                {
                    // Empty pieces are dropped, so "a;;b;" gives the list a, b.
                    if (s.Length > 0)
                    {
                        list.Add(s);
                    }
                }
                return list;
            }
        }

        public class IconItem
        {
            public int ID;
            public string Name;
        }

        /// <summary>
        /// Icon id to texture name (Tables/client/icon.txt: ID, Name).
        /// </summary>
        public class IconTable
        {
            /// <summary>
            /// Created on the first read of Instance and kept for the rest of the run.
            /// </summary>
            private static IconTable s_instance = null;
            private readonly Dictionary<int, IconItem> m_items = new Dictionary<int, IconItem>();

            public static IconTable Instance
            {
                get
                {
                    if (null == s_instance)
                    {
                        s_instance = new IconTable();
                        s_instance.Load("Tables/client/icon");
                    }
                    return s_instance;
                }
            }

            public void Load(string path)
            {
                // Clearing first means a second Load replaces the table rather than merging into
                // it.
                m_items.Clear();
                foreach (string[] row in ClientTableReader.Read(path))
                {
                    IconItem item = new IconItem();
                    item.ID = ClientTableReader.Int(row, 0);
                    item.Name = ClientTableReader.Str(row, 1);
                    // A later row with the same ID overwrites the earlier one without an error.
                    m_items[item.ID] = item;
                }
            }

            /// <summary>
            /// Returns null for an unknown id.
            /// </summary>
            public IconItem GetIcon(int id)
            {
                IconItem item;
                return m_items.TryGetValue(id, out item) ? item : null;
            }
        }

        public class AttributeItem
        {
            public EAttribute Type;
            public string Name;
            public string Desc;
            /// <summary>
            /// Read with Bool, so 1 marks a percent attribute and an empty cell does not.
            /// </summary>
            public bool IsPercent;
        }

        /// <summary>
        /// How each attribute is shown (Tables/client/attribute.txt: attribute name as in
        /// EAttribute, Name, Desc, IsPercent).
        /// </summary>
        public class AttributeTable
        {
            private static AttributeTable s_instance = null;
            private readonly Dictionary<EAttribute, AttributeItem> m_items = new Dictionary<EAttribute, AttributeItem>();

            public static AttributeTable Instance
            {
                get
                {
                    if (null == s_instance)
                    {
                        s_instance = new AttributeTable();
                        s_instance.Load("Tables/client/attribute");
                    }
                    return s_instance;
                }
            }

            public void Load(string path)
            {
                m_items.Clear();
                foreach (string[] row in ClientTableReader.Read(path))
                {
                    EAttribute type;
                    // This overload is case-sensitive and also accepts a numeric string, so "12"
                    // parses to the enum value 12 even when no member has that value.
                    if (!Enum.TryParse(ClientTableReader.Str(row, 0), out type))
                    {
                        Logger.LogError("Unknown attribute in {0}: {1}", path, ClientTableReader.Str(row, 0));
                        // Only this row is dropped, and the rest of the table still loads.
                        continue;
                    }
                    AttributeItem item = new AttributeItem();
                    item.Type = type;
                    item.Name = ClientTableReader.Str(row, 1);
                    item.Desc = ClientTableReader.Str(row, 2);
                    item.IsPercent = ClientTableReader.Bool(row, 3);
                    m_items[type] = item;
                }
            }

            /// <summary>
            /// Returns null for an attribute with no display config.
            /// </summary>
            public AttributeItem GetItem(EAttribute type)
            {
                AttributeItem item;
                return m_items.TryGetValue(type, out item) ? item : null;
            }
        }

        /// <summary>
        /// The actions a showcased hero plays (Tables/client/displayaction.txt: ID, ActionList,
        /// AudioList, RotateAngle, Scale, DefaultAction; lists split by ';').
        /// </summary>
        public class DisplayActionTable
        {
            private static DisplayActionTable s_instance = null;
            private readonly Dictionary<int, DisplayActionItem> m_items = new Dictionary<int, DisplayActionItem>();

            public static DisplayActionTable Instance
            {
                get
                {
                    if (null == s_instance)
                    {
                        s_instance = new DisplayActionTable();
                        s_instance.Load("Tables/client/displayaction");
                    }
                    return s_instance;
                }
            }

            public void Load(string path)
            {
                m_items.Clear();
                foreach (string[] row in ClientTableReader.Read(path))
                {
                    DisplayActionItem item = new DisplayActionItem();
                    item.ID = ClientTableReader.Int(row, 0);
                    item.ActionList = ClientTableReader.List(row, 1);
                    item.AudioList = ClientTableReader.List(row, 2);
                    item.RotateAngle = ClientTableReader.Float(row, 3);
                    // A missing Scale reads as 0, not 1.
                    item.Scale = ClientTableReader.Float(row, 4);
                    item.DefaultAction = ClientTableReader.Str(row, 5);
                    m_items[item.ID] = item;
                }
            }

            /// <summary>
            /// An unknown id gives an item with no actions and an empty default action.
            /// </summary>
            public DisplayActionItem GetRoleDisplayAction(int id)
            {
                DisplayActionItem item;
                if (m_items.TryGetValue(id, out item))
                {
                    return item;
                }
                item = new DisplayActionItem();
                item.ID = id;
                item.ActionList = new List<string>();
                item.AudioList = new List<string>();
                item.DefaultAction = string.Empty;
                return item;
            }
        }
    }

    /// <summary>
    /// The clips a role plays for each of its states, by the role's animation id
    /// (Tables/client/roleani.txt: RoleID, Idle, Run, Roll, SmallJump, Enter, Enter2, Exit, Hurt,
    /// HitDown, HitFly, HitFloat, Dead, DeadFly, Win; the values are present ids of
    /// AnimationEffectTable).
    /// </summary>
    public class RoleAniTable
    {
        private static RoleAniTable s_instance = null;
        private readonly Dictionary<int, RoleAniItem> m_items = new Dictionary<int, RoleAniItem>();

        public static RoleAniTable Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new RoleAniTable();
                    s_instance.Load("Tables/client/roleani");
                }
                return s_instance;
            }
        }

        public void Load(string path)
        {
            m_items.Clear();
            foreach (string[] row in ClientTableReader.Read(path))
            {
                RoleAniItem item = new RoleAniItem();
                // Column 0 is the key. Columns 1 to 14 hold present ids, and any that are missing
                // read as 0.
                item.RoleID = ClientTableReader.Int(row, 0);
                item.Idle = ClientTableReader.Int(row, 1);
                item.Run = ClientTableReader.Int(row, 2);
                item.Roll = ClientTableReader.Int(row, 3);
                item.SmallJump = ClientTableReader.Int(row, 4);
                item.Enter = ClientTableReader.Int(row, 5);
                item.Enter2 = ClientTableReader.Int(row, 6);
                item.Exit = ClientTableReader.Int(row, 7);
                item.Hurt = ClientTableReader.Int(row, 8);
                item.HitDown = ClientTableReader.Int(row, 9);
                item.HitFly = ClientTableReader.Int(row, 10);
                item.HitFloat = ClientTableReader.Int(row, 11);
                item.Dead = ClientTableReader.Int(row, 12);
                item.DeadFly = ClientTableReader.Int(row, 13);
                item.Win = ClientTableReader.Int(row, 14);
                // A duplicate RoleID keeps the later row.
                m_items[item.RoleID] = item;
            }
        }

        /// <summary>
        /// An unknown id gives all zeros, which Role.Present ignores.
        /// </summary>
        public RoleAniItem GetRoleAni(int id)
        {
            RoleAniItem item;
            // TryGetValue leaves item at its default when the id is missing, and that default is
            // returned as is.
            m_items.TryGetValue(id, out item);
            return item;
        }
    }

    /// <summary>
    /// What a present id plays: its clip, and the FX, sound and camera shake that go with it
    /// (Tables/client/animationeffect.txt: ID, Clip, BlendTime, IsLoop, StartTime, Fx,
    /// FxAttachPoint, FxAttachPointOffset, FxType, FxDuration, Audio, AudioCount,
    /// CameraShakeDuration, CameraShakeRange, CameraShakeFrequency; vectors as "x,y,z"). One id
    /// may have several rows, kept in order.
    /// </summary>
    public class AnimationEffectTable
    {
        private static AnimationEffectTable s_instance = null;
        /// <summary>
        /// Each id maps to a list because one present id may have several rows.
        /// </summary>
        private readonly Dictionary<int, List<AnimationEffectItem>> m_items = new Dictionary<int, List<AnimationEffectItem>>();

        public static AnimationEffectTable Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new AnimationEffectTable();
                    s_instance.Load("Tables/client/animationeffect");
                }
                return s_instance;
            }
        }

        public void Load(string path)
        {
            m_items.Clear();
            foreach (string[] row in ClientTableReader.Read(path))
            {
                AnimationEffectItem item = new AnimationEffectItem();
                item.ID = ClientTableReader.Int(row, 0);
                item.Clip = ClientTableReader.Str(row, 1);
                item.BlendTime = ClientTableReader.Float(row, 2);
                item.IsLoop = ClientTableReader.Bool(row, 3);
                item.StartTime = ClientTableReader.Float(row, 4);
                item.Fx = ClientTableReader.Str(row, 5);
                item.FxAttachPoint = ClientTableReader.Str(row, 6);
                item.FxAttachPointOffset = ClientTableReader.Vec3(row, 7);
                item.FxType = ClientTableReader.Int(row, 8);
                item.FxDuration = ClientTableReader.Float(row, 9);
                item.Audio = ClientTableReader.Str(row, 10);
                item.AudioCount = ClientTableReader.Int(row, 11);
                item.CameraShakeDuration = ClientTableReader.Float(row, 12);
                item.CameraShakeRange = ClientTableReader.Vec3(row, 13);
                item.CameraShakeFrequency = ClientTableReader.Vec3(row, 14);
                List<AnimationEffectItem> list;
                // The first row of an id creates its list, and later rows are appended in file
                // order. This makes items[0] in AnimationPlayer the first of these rows in the
                // file.
                if (!m_items.TryGetValue(item.ID, out list))
                {
                    list = new List<AnimationEffectItem>();
                    m_items.Add(item.ID, list);
                }
                list.Add(item);
            }
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public List<AnimationEffectItem> GetAnimationEffect(int id)
        {
            List<AnimationEffectItem> list;
            // Returns the stored list itself, so a caller that changes it changes the table.
            return m_items.TryGetValue(id, out list) ? list : null;
        }
    }
}

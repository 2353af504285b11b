/*
 * Builds playable alien fleets from a line-based level script. Load reads the bundled Levels99
 * text through ParseStream into the Levels dictionary, keyed by level number, and records the
 * highest number. InsertOrUpdate merges further script text into the same dictionary. Generate
 * then picks a LevelData and expands each row template into Alien objects, each with a colour and
 * a texture loaded by its alien type name, and returns them as a Level. The parser methods share
 * the lineCount field so their error messages can cite the current line, and only ReadLevelData
 * resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class FileFleetFactory : IFleetFactory
    {
        /// <summary>
        /// Vertical spacing in pixels per row index: a row's two-digit index is multiplied by this,
        /// so row 03 sits at Y 120.
        /// </summary>
        private const int rowHeight = 40;
        private readonly Random rnd;
        /// <summary>
        /// Running count of lines read, used only in parse error messages; InsertOrUpdate does not
        /// reset it, so its line numbers continue from earlier parses.
        /// </summary>
        private int lineCount = 0;
        /// <summary>
        /// Highest level number, set only by Load; levels added later through InsertOrUpdate change
        /// neither this nor LastLevel.
        /// </summary>
        private int maxLevel = 0;

        public FileFleetFactory()
        {
            rnd = new Random();
            Levels = new Dictionary<int, LevelData>();
        }

        /// <summary>
        /// One past the highest loaded level, so levels 1 to 40 give 41.
        /// </summary>
        public int LastLevel { get { return maxLevel+1; } }

        public Dictionary<int, LevelData> Levels { get; set; }

        public LevelData LevelData { get; set; }
        
        /// <summary>
        /// Levels are keyed by their number, so the exact-match filter normally yields at most one
        /// entry, and the random pick mostly matters for the fallback pool.
        /// </summary>
        public Level Generate(int level, ContentManager content, bool randomSelectNotFound)
        {
            LevelData[] ldx = Levels.Values.Where(x => x.Level == level).ToArray();
            if(ldx.Count() == 0)
            {
                if (randomSelectNotFound)
                {
                    // The fallback pool is every level numbered above maxLevel - 75; with maxLevel
                    // 100 that is levels 26 to 100.
                    ldx = Levels.Values.Where(x => x.Level > (maxLevel - 75)).ToArray();
                }
            }
            if (ldx.Count() > 0)
            {
                int idx = rnd.Next(ldx.Count());
                LevelData ld = ldx[idx];
                Level l = new Level();
                l.Template = ld;
                AlienRow r;
                Alien a;
                foreach (RowTemplate rt in ld.RowTemplates)
                {
                    r = new AlienRow();
                    // Y was already scaled by rowHeight when the row was parsed.
                    r.Y = rt.Y;
                    foreach (AlienType t in rt.Aliens)
                    {
                        a = new Alien();
                        a.AlienType = t;
                        a.Color = GetColor(t);
                        // Each alien type maps to a content asset of the same name, so
                        // AlienType.Large1 loads Large1; ContentManager caches repeated loads of
                        // one asset.
                        SetTexture(a, content);
                        a.Align = rt.Align;
                        r.Add(a);
                    }
                    l.Add(r);
                }
                return l;
            }
            // With no match, and either no fallback requested or none in range, callers get an
            // empty Level rather than null.
            return new Level();
        }

        private Color GetColor(AlienType type)
        {
            switch (type)
            {
                case AlienType.Small1:
                    return Color.SpringGreen;
                case AlienType.Small2:
                    return Color.Yellow;
                case AlienType.Large1:
                    return Color.Magenta;
                case AlienType.Large2:
                    return Color.LightPink;
                case AlienType.SmallSpacer:
                case AlienType.LargeSpacer:
                    // Spacers are added to the row like other aliens but are tinted invisible.
                    return Color.Transparent;
                default:
                    return Color.SpringGreen;
            }
        }

        private void SetTexture(Alien alien, ContentManager content)
        {
            string textureFile = alien.AlienType.ToString();
            alien.Texture = content.Load<Texture2D>(textureFile);
        }

        /// <summary>
        /// Must run before Generate's fallback, which relies on maxLevel; Max throws if the file
        /// holds no complete level.
        /// </summary>
        public void Load()
        {
            ReadLevelData(99);
            maxLevel = Levels.Values.Max(x => x.Level);
        }

        private void ReadLevelData(int file)
        {
            int resetLevelCount = 0;
            lineCount = 0;
            // The path is built from the file number, so ReadLevelData(99) opens
            // LevelData\Levels99.txt from the title's content.
            using (var sr = new StreamReader(TitleContainer.OpenStream(string.Format(@"LevelData\Levels{0}.txt", file))))
            {
                var linesData = ParseStream(file.ToString(), sr, false, resetLevelCount);
                // Cleared only after the whole file has parsed, so a parse exception leaves the
                // previous levels in place; Add throws if the file repeats a level number.
                Levels.Clear();
                foreach (var item in linesData)
                {
                    Levels.Add(item.Level, item);
                }
            }
        }

        /// <summary>
        /// Unlike Load, existing levels are kept and a level with the same number is replaced, so
        /// when the text repeats a number the last one wins.
        /// </summary>
        public void InsertOrUpdate(string levelText)
        {
            using(var sr = new StringReader(levelText))
            {
                var linesData = ParseStream("no file", sr, false, 0);
                foreach(var item in linesData)
                {
                    if(Levels.ContainsKey(item.Level))
                    {
                        Levels[item.Level] = item;
                    }
                    else
                    {
                        Levels.Add(item.Level,item);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a script where '#N' opens level N, each 'R...' line adds a row, and a '-' line
        /// closes the level and commits it; any other line, blank ones included, throws. A level
        /// with no closing '-' is dropped, and an 'R' line before any header fails on the null
        /// current level. With resetLevel, headers are renumbered upward from resetLevelCount
        /// instead.
        /// </summary>
        public List<LevelData> ParseStream(string fileName, TextReader sr, bool resetLevel, int resetLevelCount)
        {
            string line;
            var linesData = new List<LevelData>();
            LevelData currentLevelData = null;
            while ((line = sr.ReadLine()) != null)
            {
                lineCount++;
                if (line.StartsWith("#"))
                {
                    currentLevelData = new LevelData();
                    // Every parsed level is tagged with file 99, whatever fileName is passed.
                    currentLevelData.File = 99;
                    currentLevelData.Level = ParseLevelDetails(line);
                    if (resetLevel)
                    {
                        currentLevelData.Level = resetLevelCount;
                        resetLevelCount++;
                    }
                }
                else if (line.StartsWith("R"))
                {
                    currentLevelData.RowTemplates.Add(ParseAlienRow(line));
                }
                else if (line.StartsWith("-"))
                {
                    // Sorting by Y puts equal rows next to each other, so one pass over neighbours
                    // finds duplicates: rows 01, 02, 02 give Y 40, 80, 80 and throw.
                    var l = currentLevelData.RowTemplates.OrderBy(x=>x.Y).ToArray();
                    for (int i = 1; i < l.Count(); i++)
                    {
                        if (l[i].Y == l[i - 1].Y)
                        {
                            throw new Exception(string.Format("Duplicate rows in level{0} file {1} line {2}", currentLevelData.Level, fileName, lineCount));
                        }
                    }
                    linesData.Add(currentLevelData);
                }
                else
                {
                    throw new Exception(string.Format("Error in level file{0} line {1}", fileName, lineCount));
                }
            }
            return linesData;
        }

        /// <summary>
        /// Expects 'R', a two-digit row, an L, R or C alignment and ':', then ';'-separated entries
        /// of a type letter and a one-digit count. For example 'R02C:S3;G1' gives Y 80, centred,
        /// three Small1 then one SmallSpacer.
        /// </summary>
        private RowTemplate ParseAlienRow(string line)
        {
            // Uppercasing lets type and alignment letters be written in either case; the leading R
            // was already checked on the raw line.
            line = line.ToUpper();
            if (line.Split(":".ToCharArray()).Count() > 2)
            {
                throw new Exception(string.Format("Unexpected number of ':' line{0}", lineCount));
            }
            RowTemplate rt = new RowTemplate(line);
            int y = 0;
            string row = line.Split(":".ToCharArray())[0];

            try
            {
                y = Int32.Parse(row.Substring(1, 2));
                rt.Y = y * rowHeight;
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Could not pass alienrow Y line{0}", lineCount), e);
            }

            // This is the character after the two digits, so the part before ':' must be at least
            // four characters long.
            string alignment = row.Substring(3, 1);
            switch (alignment)
            {
                case "L":
                    rt.Align = AlienRowAlign.Left;
                    break;
                case "R":
                    rt.Align = AlienRowAlign.Right;
                    break;
                case "C":
                    rt.Align = AlienRowAlign.Center;
                    break;
                default:
                    throw new Exception(string.Format("Could not parse row alignment line{0}", lineCount));
            }

            string aliens = line.Split(":".ToCharArray())[1];
            string[] alienTypes = aliens.Split(";".ToCharArray()).ToArray();
            foreach (var item in alienTypes)
            {
                if (item.Length > 0)
                {
                    // The count is a single digit, so one entry adds at most nine aliens, and 'S0'
                    // adds none.
                    int amount = int.Parse(item.Substring(1, 1));
                    for (int i = 0; i < amount; i++)
                    {
                        switch (item.Substring(0, 1))
                        {
                            case "S":
                                rt.Aliens.Add(AlienType.Small1);
                                break;
                            case "D":
                                rt.Aliens.Add(AlienType.Small2);
                                break;
                            case "L":
                                rt.Aliens.Add(AlienType.Large1);
                                break;
                            case "K":
                                rt.Aliens.Add(AlienType.Large2);
                                break;
                            case "G":
                                rt.Aliens.Add(AlienType.SmallSpacer);
                                break;
                            case "H":
                                rt.Aliens.Add(AlienType.LargeSpacer);
                                break;
                            default:
                                throw new Exception(string.Format("Could not parse alien type line:{0}", lineCount));
                        }
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Removes every '#' and parses the rest, so '#12' gives 12.
        /// </summary>
        private int ParseLevelDetails(string line)
        {
            try
            {
                return int.Parse(line.Replace("#", string.Empty));
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Could not pass level header line:{0}", lineCount), e);
            }
        }
    }
}

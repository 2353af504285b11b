/*
 * Describes one level as a list of row templates and writes it as text. The text is a "#" line
 * with the level number, one line per template, then a closing "-" with no line break after it;
 * File is not written.
 */
using System.Collections.Generic;
using System.Text;

namespace AlienSuperMegaBlaster
{
    public class LevelData
    {
        
        public LevelData()
        {
            RowTemplates = new List<RowTemplate>();
        }
        
        public int File { get; set; }

        public int Level { get; set; }

        public List<RowTemplate> RowTemplates { get; private set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format("#{0}", Level));

            foreach (var template in RowTemplates)
            {
                sb.AppendLine(template.ToString());
            }

            sb.Append("-");

            return sb.ToString();
        }
    }
}

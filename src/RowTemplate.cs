/*
 * Describes one row of aliens: its raw text, a Y position, an alignment and a list of alien types
 * that starts empty.
 */
using System.Collections.Generic;

namespace AlienSuperMegaBlaster {
    public class RowTemplate {
        private readonly string data;

        public RowTemplate(string data) {
            this.data = data;
            // The text always ends in a semicolon, so "ab" is kept as "ab;".
            if (!this.data.EndsWith(";")) {
                this.data += ";";
            }

            Aliens = new List<AlienType>();
        }


        public int Y { get; set; }


        public List<AlienType> Aliens { get; private set; }


        public AlienRowAlign Align { get; set; }


        public override string ToString() {
            return data;
        }
    }
}

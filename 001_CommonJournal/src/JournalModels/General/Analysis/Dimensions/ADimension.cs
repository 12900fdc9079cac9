using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.General.Analysis.Dimensions {
    public abstract class ADimension {
        public String Name { get; set; }

        /// <summary>
        /// Stays null until the first AddNode call, since the constructor only sets Name.
        /// </summary>
        public List<String> Nodes { get; set; }

        protected ADimension(String pName) {
            this.Name = pName;
        }

        public void AddNode(String pAsString) {
            if (this.Nodes == null) {
                this.Nodes = new List<string>();
            }
            // Duplicate values are skipped, so Nodes holds distinct strings in first-added order;
            // Contains is a linear scan.
            if (!this.Nodes.Contains(pAsString)) {
                this.Nodes.Add(pAsString);
            }
        }

    }
}

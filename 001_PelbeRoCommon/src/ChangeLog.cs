/*
 * Serializable data classes for a change log: the log holds versioned entries, and each entry has
 * a version number, a date and a list of categorized changes.
 */
using System;
using System.Collections.Generic;

namespace PelbeRo.Common
{
    [Serializable]
    public class ChangeLog
    {
        public List<ChangeItem> ChangeItems { get; set; }
    }

    [Serializable]
    public class ChangeItem
    {
        public string VersionNumber { get; set; }
        public DateTime Date { get; set; }
        public List<Change> Changes { get; set; }
    }

    [Serializable]
    public class Change
    {
        /// <summary>
        /// Allows creating an empty Change whose Category and Description are set afterwards.
        /// </summary>
        public Change() { }

        public Change(ChangeCategory category, string description)
        {
            Category = category;
            Description = description;
        }

        public ChangeCategory Category { get; set; }
        public string Description { get; set; }
    }
}

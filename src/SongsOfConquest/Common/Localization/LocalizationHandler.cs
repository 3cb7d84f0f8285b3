using System;
using System.Linq;
using UnityEngine;

namespace SongsOfConquest.Common.Localization
{
    /// <summary>
    /// Turns a text key into the text shown.
    /// </summary>
    public interface ILocalizationHandler
    {
        string GetText(string key);
    }

    /// <summary>
    /// A table of keys and their texts.
    /// </summary>
    public class LocalizationTable : ScriptableObject
    {
        public const string ResourcePath = "Localization/LocalizationTable";

        [Serializable]
        public class Entry
        {
            public string Key;
            public string Text;
        }

        [SerializeField]
        private Entry[] _entries = new Entry[0];

        public Entry[] Entries => _entries;
    }

    /// <summary>
    /// Answers from the table loaded through the data loader; a missing key is shown as itself.
    /// </summary>
    public class LocalizationHandler : ILocalizationHandler
    {
        private readonly LocalizationTable _table;

        public LocalizationHandler(IDataLoader dataLoader)
        {
            _table = dataLoader.Load<LocalizationTable>(LocalizationTable.ResourcePath);
        }

        public string GetText(string key) => _table.Entries.FirstOrDefault(x => x.Key == key)?.Text ?? key;
    }
}

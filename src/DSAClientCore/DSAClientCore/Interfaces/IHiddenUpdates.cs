/*
 * Contract for hidden updates: set hidden status (string inputs, int result, date string out),
 * fetch and refresh muted identifiers, and categorize updates per language.
 */
using Intel.DSA.Common.Rules.Enums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
    public interface IHiddenUpdates
    {
        int SetUpdateHiddenStatus(string updateId, string isHidden, string hiddenUntil, UserLanguage userLanguage, out string hiddenUntilString);
        List<HiddenUpdateConfig> GetAndRefreshMutedIdentifiers();
        List<MutableUpdate> CategorizeUpdatesByHiddenStatus(ReadOnlyCollection<Update> updates, UserLanguage userLanguage);
    }
}

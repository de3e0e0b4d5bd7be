/*
 * Contract for setting a message's hidden status, with ID, flag and date all passed as strings,
 * and for categorizing read-only messages by hidden status per language.
 */
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Rules.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DSAClientCore.Interfaces
{
    public interface IHiddenMessages
    {
        int SetMessageHiddenStatus(string updateId, string isHidden, string hiddenUntil);

        List<Intel.DSA.CommonCore.Rules.Models.Message> CategorizeMessagesByHiddenStatus(ReadOnlyCollection<Intel.DSA.CommonCore.Rules.Models.Message> messagesToCategorize, UserLanguage userLanguage);
    }
}

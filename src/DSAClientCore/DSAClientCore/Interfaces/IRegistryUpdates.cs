/*
 * Contract for parsing registry changes from file contents, checking them against an IRegistry,
 * and applying them.
 */
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;
using System.Collections.Generic;

namespace DSAClientCore.Interfaces
{
	public interface IRegistryUpdates
	{
		List<RegistryChange> GetChanges(string drgFileContents);
		bool AreChangesApplied(List<RegistryChange> changes, IRegistry registry);
		void ApplyChanges(List<RegistryChange> registryChanges);
	}
}

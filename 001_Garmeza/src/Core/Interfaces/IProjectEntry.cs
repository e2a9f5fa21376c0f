/*
 * Project entry that adds a name, view kinds, property options, an enabled flag and string
 * properties to its context.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

public interface IProjectEntry : IContextProvider {
    string GetEntryName();

    List<ViewKind> GetEntryItems();

    PropertyKind GetEntryOptions();

    bool IsEntryEnabled();

    List<KeyValueStringString> GetEntryProperties();
}

/*
 * Context provider that exposes a title, an optional modified date and an owner pair.
 */
using System;
using System.Web;
using Calbedex.Plugins.Core.Client.Shared.Models;

public interface IRecordStamp:IContextProvider
{
	string TitleValue();
	System.DateTime? ModifiedDateValue();
	KeyValueStringString OwnerValue();
}

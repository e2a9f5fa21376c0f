/*
 * Contract for anything that exposes a read-only name and a string Guid.
 */
using System;
using System.Web;
using Calbedex.Plugins.Core.Shared;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;

public interface IAnchorable
{
	string Name { get; }
	string Guid { get; }
}

/*
 * Exports a root type through an ace writer built over the given stream. Null collaborators get
 * defaults, hls fills a set of types, that set and the writer's hkv are each processed in Name
 * order, and a closing call ends the export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class TypeListExporter
{
	public static void ExportTypes(Stream stream, Type rootType, string name, PathRewriter pathRewriter, IIssueExporter issueExporter, bool flag)
	{
		PathRewriter rewriter;
		// With no rewriter passed, a fresh one is created with caching turned on.
		if ((rewriter = pathRewriter) == null)
		{
			rewriter = new PathRewriter();
			rewriter.IsCached = true;
		}
		IIssueExporter exporter;
		if ((exporter = issueExporter) == null)
		{
			exporter = new ProjectModelFactory();
		}
		ace writer = new ace(rewriter, stream, exporter, flag);
		HashSet<Type> hashSet;
		writer.hls(name, null, null, rootType, true, out hashSet, 0, null);
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// Sorting by Name keeps output order stable, independent of HashSet ordering.
		foreach (Type type in from a in hashSet
		orderby a.Name
		select a)
		{
			writer.__n53f53d98608bce48691098cd(type, dictionary);
		}
		using (IEnumerator<Type> enumerator2 = (from a in writer.hkv
		orderby a.Name
		select a).GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				Type current = enumerator2.Current;
				writer.__n5acbe01211b84e2df26ee36c(current);
			}
		}
		writer.__n3ef4864919553fa0b99fb39a();
	}
}

/*
 * Writes a type graph for a root type to a stream. It first substitutes defaults for a missing
 * replacer or evaluator, then walks the root to collect the types it references. Those types and
 * the exporter's jgj collection are then processed in name order before a final call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SchemaExporter {
	public static void ExportTypeGraph(System.IO.Stream stream, Type type, string rootName, TextReplacer replacer, IMappingEvaluator evaluator, bool option) {
		TextReplacer textReplacer = replacer ?? new TextReplacer {
			isSecondary = true
		};
		IMappingEvaluator mappingEvaluator = evaluator ?? new LayoutFactory();
		TypeExporter exporter = new TypeExporter(textReplacer, stream, mappingEvaluator, option);
		// The walk fills referencedTypes, which drives the loop below.
		exporter.jhg(rootName, null, null, type, true, out HashSet<Type> referencedTypes, 0, null);
		// One dictionary is shared across every call in the loop, so the calls see each other's
		// entries.
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// Sorting by name keeps the output order independent of the hash set's order.
		foreach (Type item in from x in referencedTypes
			orderby x.Name
			select x) {
			exporter.__n7e923eea949385b696ba2207(item, dictionary);
		}
		// The jgj types are handled after all referenced types, and they are also sorted by name.
		foreach (Type item2 in exporter.jgj.OrderBy((Type x) => x.Name)) {
			exporter.__n7e0fefc93ca07c4597531008(item2);
		}
		exporter.__nb085443e4dabaf9b598c0bca();
	}
}

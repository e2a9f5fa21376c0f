/*
 * Builds the text sections of a report-assistant prompt. BuildHeader writes fixed role lines and
 * can add the model's library names. GenerateBasicInformation wraps the report header, any extra
 * analysis info and one entry per library in a brace-delimited block. GenerateLibrariesMD walks
 * UploadRequests and writes a multi-line description for each request that has no Note.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Tekla.Structures.Datatype;

internal sealed class ClientCodeGenerator : ReportResult
{
    protected override StringBuilder BuildHeader(bool includeLibraries)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("You are TPD, an assistant for generating reports.");
        sb.AppendLine("Your role is to help create structured analysis reports.");
        sb.AppendLine("You cannot perform any actions on the system.");
        if (includeLibraries)
        {
            var libs = GetModelInfo();
            sb.AppendLine("You have access to the following drawing dimension and marking libraries:");
            // When the model reports no library names, only the introductory line and a blank line
            // are written.
            if (libs.LibraryNames.Any())
            {
                sb.AppendLine("You can access and use the following drawing dimension and marking libraries:");
                foreach (var lib in libs.LibraryNames)
                {
                    sb.AppendLine(lib);
                }
            }
            sb.AppendLine();
        }
        return sb;
    }

    protected override StringBuilder GenerateBasicInformation()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine();
        sb.AppendLine("If a user asks about which files exist, refer to the drawing dimension and marking libraries.");
        // The doubled braces produce a literal "{", and the block is closed by the "}" written
        // after the library entries.
        sb.AppendLine($"{{\"reportHeader\": {GetReportSettings().GetHeader()}, ");
        if (!string.IsNullOrEmpty(GetReportSettings().AdditionalInfo))
        {
            sb.AppendLine();
            sb.AppendLine("Additional Information about the analysis:" + GetReportSettings().AdditionalInfo + "\n");
            sb.AppendLine();
        }
        foreach (var item in GenerateLibrariesMD())
        {
            sb.AppendLine(item);
        }
        sb.AppendLine($"}}");
        sb.AppendLine();
        return sb;
    }

    private IEnumerable<string> GenerateLibrariesMD()
    {
        UploadRequest librariesInfo;
        StringBuilder eachAI;
        List<string> LibrariesString = new List<string>();
        foreach (var lib in this.UploadRequests)
        {
            librariesInfo = lib;
            // Any request with a non-empty Note is left out of the output entirely.
            if (!string.IsNullOrEmpty(librariesInfo.Note))
            {
                continue;
            }
            eachAI = new StringBuilder();
            eachAI.AppendLine($"\"Library\": {{");
            eachAI.AppendLine($"\"Library Name\": {librariesInfo.Title}");
            // The built-in flag is only written when it holds. It is never written as False.
            if (NameFormatter.IsBuiltIn(librariesInfo.Owner.GetIdentity()))
            {
                eachAI.AppendLine($"\"System Built-In\": True");
            }
            // This is true as soon as any single item's context identity counts as built-in.
            if (librariesInfo.Items.Any(payload => NameFormatter.IsBuiltIn(payload.Context.GetIdentity())))
            {
                eachAI.AppendLine($"\"Has a Calbedex path or similar information\": True");
            }
            eachAI.AppendLine(StringPool.GetString(744460822));
            string formattedTitle = NameFormatter.FormatName(librariesInfo.Title, false);
            // Each item becomes its formatted label, a pooled separator string and its
            // short-format context. Items are joined with " | ", so two items give "A<sep>x |
            // B<sep>y".
            string DalluxFileInfo = string.Join(" | ", librariesInfo.Items.Select(r => NameFormatter.FormatName(r.Label, false) + StringPool.GetString(744411404) + NameFormatter.Format(r.Context, NameFormat.Short).ToDisplayString()));
            // Locked libraries omit the owner identity. Unlocked ones append the detailed owner
            // identity followed by a pooled suffix string.
            if (librariesInfo.IsLocked)
            {
                eachAI.AppendLine($"This library({formattedTitle}) contains the following Dalluz File({DalluxFileInfo})");
            }
            else
            {
                eachAI.AppendLine($"This library({formattedTitle}) contains the following Dalluz File({DalluxFileInfo}) with the Dallux guid: {NameFormatter.Format(librariesInfo.Owner.GetIdentity(), NameFormat.Detailed).ToDisplayString()}{StringPool.GetString(744463096)}");
            }
            LibrariesString.Add(eachAI.ToString());
        }
        return LibrariesString;
    }
}

/*
 * Holds helpers for a Tekla plugin's upload path: MD5-based fingerprints and IDs, a quota check
 * for the bytes uploaded during an export, a version gate that can prompt the user and open a link
 * before the plugin runs, and small request and data types. Hashing and PluginVersionChecker keep
 * no state. ExportProgressTracker reads the project's quota and usage once, when it is
 * constructed. RecordUpload is then called once per upload so that its running totals stay
 * current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using Calbedex.Plugins.Core.Validation;
using Calbedex.Plugins.Core;
using Tekla.Structures.Drawing;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;

/// <summary>
/// A fingerprint is the Base64 MD5 digest made URL-safe. The string, byte and stream overloads
/// return null for null input instead of hashing.
/// </summary>
internal static class Hashing
   {
      // Encode as URL-Safe Base64
      private static string ToUrlSafe( string id )
         {
            // Maps the two Base64 characters that clash with URLs to '-' and '_', then deletes
            // every occurrence of a pooled string. For example, a digest containing "a+b/" becomes
            // "a-b_".
            return id.Replace( '+' , '-' ).Replace( '/' , '_' ).Replace( StringPool.GetString( 744363011 ) , string.Empty );
         }

      public static string ComputeFingerprint( string value )
         {
            if ( value is null )
                return null;

            var encoded = ToUrlSafe( ComputeMd5Base64( value ) );
            return encoded;
         }

      public static string ComputeFingerprint( byte[] value )
         {
            if ( value is null )
                return null;

            var encoded = ToUrlSafe( ComputeMd5Base64( value ) );
            return encoded;
         }

      public static string ComputeFingerprint( System.IO.Stream value )
         {
            if ( value is null )
                return null;

            var encoded = ToUrlSafe( ComputeMd5Base64( value ) );
            return encoded;
         }

      public static string ComputeMd5Base64( string input )
         {
            if ( input is null )
                return null;

            // Encoding.Unicode gives UTF-16 little-endian bytes, so the same text hashed here
            // gives a different result from its UTF-8 or ASCII bytes; ComputeMd5Hex uses ASCII.
            var bytes = System.Text.Encoding.Unicode.GetBytes( input );
            var hash = ComputeMd5Base64( bytes );

            return hash;
         }

      public static string ComputeMd5Base64( byte[] input )
         {
            if ( input is null )
                return null;

            using ( var md5 = new MD5CryptoServiceProvider() )
               {
                  var hash = md5.ComputeHash( input );
                  return Convert.ToBase64String( hash );
               }
         }

      public static string ComputeMd5Base64( System.IO.Stream input )
         {
            if ( input is null )
                return null;

            using ( var md5 = new MD5CryptoServiceProvider() )
               {
                  // ComputeHash reads the stream from its current position to the end, so a stream
                  // that has already been read must be rewound first to hash its whole content.
                  var hash = md5.ComputeHash( input );
                  return Convert.ToBase64String( hash );
               }
         }

      public static string ComputeMd5Hex( string str )
         {
            byte[] inputBytes;
            using ( var md5 = global::System.Security.Cryptography.MD5.Create() )
               {
                  var encoding = global::System.Text.Encoding.ASCII;
                  inputBytes = str is null ? null : encoding.GetBytes( str );

                  var hashBytes = md5.ComputeHash( inputBytes );

               var md5HashBuilder = new System.Text.StringBuilder();
               for ( var index = 0; index < hashBytes.Length; ++index )
                  {
                     // Each of the 16 digest bytes is formatted with a pooled format string and
                     // appended in order.
                     md5HashBuilder.Append( hashBytes[index].ToString( StringPool.GetString( 744360149 ) ) );
                  }

               var md5Hash = md5HashBuilder.ToString();
               return md5Hash;
            }
         }

      public static string CreateRandomId()
         {
            // The 16 bytes of a fresh GUID are fingerprinted, so the ID starts as a URL-safe
            // Base64 MD5 digest; two more pooled strings are then stripped from it.
            var guid = ComputeFingerprint( global::System.Guid.NewGuid().ToByteArray() );
            var md5 = guid.Replace( StringPool.GetString( 744360157 ) , string.Empty ).Replace( StringPool.GetString( 744401986 ) , string.Empty );
            return md5;
         }

      public static string ComputeFilesHash( System.Collections.Generic.IEnumerable<string> paths )
         {
            // Sorting first makes the hash independent of the order in which the caller lists the
            // paths.
            paths = paths.OrderBy( it => it ).ToList();
            var md5 = MD5.Create();

            var count = paths.Count();
            var i = 0;
            foreach ( var path in paths )
            {
               // Each file's lowercased path goes into the digest before its contents. Moving or
               // renaming a file therefore changes the hash, while a path that differs only in
               // letter case does not.
               var fileNameBytes = Encoding.UTF8.GetBytes( path.ToLower() );
               md5.TransformBlock( fileNameBytes , 0 , fileNameBytes.Length , fileNameBytes , 0 );

               var bytes = File.ReadAllBytes( path );
               // Only the last file's bytes go through TransformFinalBlock, which completes the
               // digest; md5.Hash is read only after that step.
               if ( i == count - 1 )
               {
                  md5.TransformFinalBlock( bytes , 0 , bytes.Length );
               }
               else
               {
                  md5.TransformBlock( bytes , 0 , bytes.Length , bytes , 0 );
               }

               i++;
            }
            return Convert.ToBase64String( md5.Hash );
         }
   }
/// <summary>
/// Keeps running totals across the uploads of one export. quotaBytes and initialUsage come from the
/// project state at construction. Each RecordUpload adds the upload size and re-reads the project's
/// usage to count the space freed since then.
/// </summary>
internal sealed class ExportProgressTracker
   {
      private readonly IProjectApi projectApi;

      private readonly long projectId;
      private readonly int quotaBytes;
      private readonly int initialUsage;

      private int freedBytes;
      private int uploadedBytes;

      public ExportProgressTracker( IProjectApi projectApi , long projectId )
         {
            this.projectApi = projectApi;
            this.projectId = projectId;

            // A null revision asks for the project state without naming a revision; RecordUpload
            // later passes the revision that was just uploaded.
            var projectInfo = this.projectApi.GetRevision( this.projectId , null );

            quotaBytes = projectInfo.rxe();
            initialUsage = projectInfo.rxg();
         }

      public ExportResult RecordUpload( int size , long revisionId )
         {
            Logger.LogInfo( StringPool.GetString( 744379352 ) , null );

            // An upload over 120,000,000 bytes fails at once, before the project is queried or any
            // total changes.
            if ( size > 120000000 )
               {
                  return ExportResult.Create( ExportStatus.FAILED , CommandFactory.naj( CommandFactory.mwg , CommandFactory.CreateFromIntFormatted( size ) , CommandFactory.mwh ) , false , string.Empty );
               }

            var projectInfo = projectApi.GetRevision( projectId , revisionId );

            // Example: initialUsage 1000, a fresh usage of 900 and size 600 give freedBytes 100,
            // uploadedBytes 600 and usage 1000 + 600 - 100 = 1500. With a quota of 1500 this
            // passes, because only a strictly larger value fails.
            freedBytes += initialUsage - projectInfo.rxg();
            uploadedBytes += size;

            var usageInBytes = initialUsage + uploadedBytes - freedBytes;
            if ( usageInBytes > quotaBytes )
               {
                  // Gives the overage as a fraction of the quota, rounded up to a whole percent.
                  // Usage 1650 on a quota of 1500 gives 110 - 100 = 10, so 0.1; usage 1510 gives
                  // about 0.67, rounded up to 1, so 0.01.
                  var usageInPercentage = System.Math.Ceiling( usageInBytes * 100.0 / quotaBytes - 100.0 ) / 100.0;

                  return ExportResult.Create( ExportStatus.FAILED , CommandFactory.naj( CommandFactory.CreateFromDouble( usageInPercentage ) , CommandFactory.mzu( quotaBytes ) , CommandFactory.mzv( initialUsage - freedBytes ) , CommandFactory.mzw( uploadedBytes )  , CommandFactory.mwi ) , false , string.Empty );
               }

            // Null signals that the upload fits within the quota.
            return null;
         }
   }
internal static class PluginVersionChecker
    {
        /// <summary>
        /// UseShellExecute lets the operating system open the URL with its default handler. Any
        /// exception from the launch is swallowed, so the version check carries on.
        /// </summary>
        private static void OpenUrl( string url )
        {
            try
            {
                if ( string.IsNullOrEmpty( url ) )
                    return;

                System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( url ) { UseShellExecute = true } );
            }
            catch { }
        }

        public static bool IsPluginAllowed( string validationUrl )
        {
            return ValidateVersion( ValidationState.GetPluginVersion() , validationUrl );
        }

        public static bool ValidateVersion( Calbedex.Plugins.Core.Validation.VersionValidation.PluginVersion pluginVersion , string validationUrl )
        {
            var validateStatus = GetVersionStatus( pluginVersion );

            // A Deprecated version may still run: the plugin stops only if the user presses OK and
            // a link is available, in which case the link opens. Unsupported and Unavailable
            // always return false after showing their message.
            switch ( validateStatus.GetState() )
            {
                case VersionStatus.Deprecated:
                    var validateStatusText = MessageBoxService.ShowPrompt(
                        CommandFactory.naj(
                        CommandFactory.mvm ,
                        CommandFactory.mvo ).__n491ece08d252976eeff24f75() ,
                        CommandFactory.mvn.__n491ece08d252976eeff24f75() ,
                        DialogButtons.OKCancel ,
                        AlertIcon.Exclamation );
                    if ( validateStatusText.Equals( DialogResult.OK ) && !string.IsNullOrEmpty( validationUrl ) )
                    {
                        OpenUrl( validationUrl );
                        return false;
                    }

                    return true;
                case VersionStatus.Unsupported:
                    var userValidationMessageText = MessageBoxService.ShowPrompt(
                        CommandFactory.naj(
                        CommandFactory.CreateFromVersion( pluginVersion ) ,
                        CommandFactory.mvo ).__n491ece08d252976eeff24f75() ,
                        CommandFactory.mvp.__n491ece08d252976eeff24f75() ,
                        DialogButtons.OKCancel ,
                        AlertIcon.Exclamation );

                    if ( userValidationMessageText.Equals( DialogResult.OK ) && !string.IsNullOrEmpty( validationUrl ) )
                    {
                        OpenUrl( validationUrl );
                    }

                    return false;
                case VersionStatus.Unavailable:
                    var validationErrorMessageText = MessageBoxService.ShowPrompt(
                        CommandFactory.mvq.__n491ece08d252976eeff24f75() ,
                        CommandFactory.mss.__n491ece08d252976eeff24f75() ,
                        DialogButtons.OK ,
                        AlertIcon.Exclamation );
                    return false;
                case VersionStatus.Supported:
                    // This expression is always true here, because the state is Supported.
                    return validateStatus.GetState().Equals( VersionStatus.Supported ) ||
                     validateStatus.GetState().Equals( VersionStatus.Deprecated );
                default:
                    return false;
            }
        }

  public static Status GetVersionStatus()
        {
            return GetVersionStatus( ValidationState.GetPluginVersion() );
        }

        public static Status GetVersionStatus( Calbedex.Plugins.Core.Validation.VersionValidation.PluginVersion pluginVersion )
        {
            return EvaluateVersion( pluginVersion , FeatureFlags.lbk() );
        }

        /// <summary>
        /// The checks run in a fixed order. An empty plugin list gives Unavailable even when the
        /// version is invalid. Next, a null or invalid version is logged and gives Unsupported.
        /// Only then is the version looked up by rud.
        /// </summary>
        public static Status EvaluateVersion( Calbedex.Plugins.Core.Validation.VersionValidation.PluginVersion pluginVersion , System.Collections.Generic.IReadOnlyList<ProgramLayer> plugins )
        {
            if ( plugins.Count == 0 )
                return new Status( VersionStatus.Unavailable );

            if ( pluginVersion is null || !pluginVersion.IsValid )
                {
                    Logger.LogFatal( string.Format( StringPool.GetString( 744362018 ) , pluginVersion ) , null );
                    return new Status( VersionStatus.Unsupported );
                }

            var foundPlugin = plugins.FirstOrDefault( it => it.rud == pluginVersion );
            if ( foundPlugin != null )
            {
                // A listed version with rue set is Deprecated and one with rue cleared is
                // Supported; a version missing from the list is Unsupported.
                if ( !foundPlugin.rue )
                    return new Status( VersionStatus.Supported );

                return new Status( VersionStatus.Deprecated );
            }

            return new Status( VersionStatus.Unsupported );
        }
    }
internal sealed class IdFilterBuilder : FilterBase
    {
        private static string BuildUrl( string baseUrl , System.Collections.Generic.List<long> modelIdsList )
        {
            // The ids are joined with a pooled separator and wrapped in a pooled prefix and
            // suffix, then appended to baseUrl after another pooled segment. An empty list still
            // yields the prefix and suffix.
            var modelIds = StringPool.GetString( 744385669 ) + string.Join( StringPool.GetString( 744408340 ) , modelIdsList ) + StringPool.GetString( 744419730 );
            return baseUrl + StringPool.GetString( 744417011 ) + modelIds;
        }
    }
internal sealed class ProgressCounter : BundleItem
    {
        /// <summary>
        /// Returns the amount held by the BundleItem base unchanged.
        /// </summary>
        public double GetProgress()
        {
            return GetAmount();
        }
    }
/// <summary>
/// Carries the project ID, the building base ID and the model file list for a request whose
/// response is a ValidationReport; the properties only wrap the private fields.
/// </summary>
internal sealed class UploadRequest3 : RequestBase<ValidationReport>
    {
        private long projectId;
        private System.Collections.Generic.List<BuildingModelInfo> files;
        private long buildingBaseId;

        public long ProjectID { get => projectId; set => projectId = value; }
        public System.Collections.Generic.List<BuildingModelInfo> Files { get => files; set => files = value; }
        public long BuildingBaseID { get => buildingBaseId; set => buildingBaseId = value; }
    }
internal struct NameCount
    {
        public int Count;
        public string Name;

        /// <summary>
        /// The constructor takes the name first, although the fields declare Count first.
        /// </summary>
        public NameCount( string name , int count )
        {
           Count = count;
           Name = name;
        }
    }

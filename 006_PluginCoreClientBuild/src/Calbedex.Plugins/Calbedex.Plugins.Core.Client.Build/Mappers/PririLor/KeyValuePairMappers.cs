/*
 * Converts key/value pair objects in both directions between the PririLor service client's pair
 * types, the shared client models and box file metadata items. Inbound conversions are
 * MapToInternal overloads, and the compiler picks one by the source type. Outbound conversions are
 * named after the type they produce. Every method returns null for a null input instead of
 * throwing, so each can be passed straight to List.ConvertAll on lists that may hold null entries,
 * as ValidationResultMapper does. Key and Value are copied across unchanged.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Shared.Models;
using PluginsBoxApi.Entities;
using PririLorKeyValueStringString = Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient.KeyValueStringString;
using KeyValueStringString = Calbedex.Plugins.Core.Client.Shared.Models.KeyValueStringString;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class KeyValuePairMappers
    {
        /// <summary>
        /// Maps KeyValueRPC_IDString to the internal KeyValueRpc_IdString, whose name differs only
        /// in casing. MapToKeyValueRPC_IDString goes the other way.
        /// </summary>
        internal static KeyValueRpc_IdString MapToInternal(this KeyValueRPC_IDString keyValuePair)
        {
            if (keyValuePair == null)
            {
                return null;
            }

            return new KeyValueRpc_IdString(keyValuePair.Key, keyValuePair.Value);
        }

        /// <summary>
        /// The parameter is the service client's KeyValueStringString, reached through the
        /// PririLorKeyValueStringString alias because the shared model holds the plain name in this
        /// file. That difference in parameter type is what lets this overload sit beside the
        /// others.
        /// </summary>
        internal static KeyValueStringString MapToInternal(this PririLorKeyValueStringString keyValuePair)
        {
            if (keyValuePair == null)
            {
                return null;
            }

            return new KeyValueStringString(keyValuePair.Key, keyValuePair.Value);
        }

        /// <summary>
        /// Gives the same shared result type as the overload above, starting from KeyValueShared.
        /// MapToKeyValueShared is the reverse.
        /// </summary>
        internal static KeyValueStringString MapToInternal(this KeyValueShared keyValuePair)
        {
            if (keyValuePair == null)
            {
                return null;
            }

            return new KeyValueStringString(keyValuePair.Key, keyValuePair.Value);
        }

        /// <summary>
        /// Keeps the int key as it is. MapToKeyValueSharedIntString is the reverse.
        /// </summary>
        internal static KeyValueIntString MapToInternal(this KeyValueSharedIntString keyValuePair)
        {
            if (keyValuePair == null)
            {
                return null;
            }

            return new KeyValueIntString(keyValuePair.Key, keyValuePair.Value);
        }

        /// <summary>
        /// Box file metadata items become the same shared string pair as service pairs do.
        /// MapToBoxDto converts back.
        /// </summary>
        internal static KeyValueStringString MapToInternal(this BoxFileMetadataListItem keyValuePair)
        {
            if (keyValuePair is null)
            {
                return null;
            }

            return new KeyValueStringString(keyValuePair.Key, keyValuePair.Value);
        }

        /// <summary>
        /// Builds a new service-side object on each call and sets its Key and Value through an
        /// object initializer.
        /// </summary>
        internal static KeyValueRPC_IDString MapToKeyValueRPC_IDString(this KeyValueRpc_IdString keyValuePair)
        {
            if (keyValuePair is null)
            {
                return null;
            }

            return new KeyValueRPC_IDString()
            {
                Key = keyValuePair.Key,
                Value = keyValuePair.Value,
            };
        }

        /// <summary>
        /// Produces the service client's type, named through the alias, from the shared model of
        /// the same simple name.
        /// </summary>
        internal static PririLorKeyValueStringString MapToKeyValueStringString(this KeyValueStringString keyValuePair)
        {
            if (keyValuePair is null)
            {
                return null;
            }

            return new PririLorKeyValueStringString()
            {
                Key = keyValuePair.Key,
                Value = keyValuePair.Value,
            };
        }

        /// <summary>
        /// Reverse of the KeyValueShared overload of MapToInternal.
        /// </summary>
        internal static KeyValueShared MapToKeyValueShared(this KeyValueStringString keyValuePair)
        {
            if (keyValuePair is null)
            {
                return null;
            }

            return new KeyValueShared()
            {
                Key = keyValuePair.Key,
                Value = keyValuePair.Value,
            };
        }

        /// <summary>
        /// Reverse of the KeyValueSharedIntString overload of MapToInternal.
        /// </summary>
        internal static KeyValueSharedIntString MapToKeyValueSharedIntString(this KeyValueIntString keyValuePair)
        {
            if (keyValuePair is null)
            {
                return null;
            }

            return new KeyValueSharedIntString()
            {
                Key = keyValuePair.Key,
                Value = keyValuePair.Value,
            };
        }

        /// <summary>
        /// Reverse of the BoxFileMetadataListItem overload of MapToInternal.
        /// </summary>
        internal static BoxFileMetadataListItem MapToBoxDto(this KeyValueStringString keyValuePair)
        {
            if (keyValuePair is null)
            {
                return null;
            }

            return new BoxFileMetadataListItem()
            {
                Key = keyValuePair.Key,
                Value = keyValuePair.Value,
            };
        }
    }
}

/*
 * Lists processing states. Zero is InvalidValue, so an unset field reads as invalid.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
  public enum Status
  {
    InvalidValue = 0,
    Empty,
    ProcessingModels,
    ProcessingPreview,
    AwaitingAcceptance,
    ProcessingFull,
    Failed,
    Ready
  }
}

/*
 * Provides event data for a change of items, a validator for PublishPage objects, and extension
 * methods that turn ElementKind and ExportKind values into display strings taken from StringPool.
 * The validator builds a message around the page key and registers a RootClassValidator.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments.Models;
using FluentValidation;
using FluentValidation.Validators;

/// <summary>
/// Event data describing a change of items.
/// </summary>
/// <typeparam name="T"></typeparam>
public sealed class ItemChangeArgs<T> : EventArgs
{
    /// <summary>
    /// These are public fields with no initializers, so Added, Removed and ClippingPlanes are null
    /// until the code raising the event sets them.
    /// </summary>
    public string Description;

    public PlacedElement Owner;

    public bool IsSelected;

    public List<T> Added;

    public List<T> Removed;

    public List<BoxCommentLocationModelClippingPlane> ClippingPlanes;

    public override string ToString()
    {
        // A null Description yields just the pooled prefix, because string concatenation treats
        // null as empty.
        return StringPool.GetString(744420086)
               + this.Description;
    }
}

internal sealed class ElementValidator : EntityValidator2<PublishPage>
{
    internal static string BuildMessage(PublishPage page)
    {
        // The message is a pooled prefix, then the page key, then a pooled suffix.
        return StringPool.GetString(744382862) + page.Key + StringPool.GetString(744419730);
    }

    internal static void ConfigureRules(PolymorphicValidator<PublishPage, PublishPage> validator, bool strict)
    {
        // The strict flag is passed straight to RootClassValidator, which is registered for the
        // PublishPage type.
        validator.Add<PublishPage>(new RootClassValidator(strict));
    }
}

internal static class DisplayExtensions
{
    public static string ToDisplayName(this ElementKind kind)
    {
        switch (kind)
        {
            // These four kinds fall through to the same display string.
            case ElementKind.Undefined:
            case ElementKind.Generic:
            case ElementKind.Misc:
            case ElementKind.Other:
                return StringPool.GetString(744476698);
            case ElementKind.Attribute:
                return StringPool.GetString(744476688);
            case ElementKind.Quantity:
                return StringPool.GetString(744476680);
            case ElementKind.Location:
                return StringPool.GetString(744476673);
            case ElementKind.Status:
                return StringPool.GetString(744476729);
            case ElementKind.Reference:
                return StringPool.GetString(744476716);
            case ElementKind.Template:
                return StringPool.GetString(744476706);
            case ElementKind.Custom:
                return StringPool.GetString(744476761);
            // Any value without a case throws, so a new ElementKind member needs a case added
            // here.
            default:
                throw new ArgumentOutOfRangeException(nameof(kind));
        }
    }

    public static string ToDisplayName(this ExportKind kind)
    {
        switch (kind)
        {
            case ExportKind.Default:
                return StringPool.GetString(744486423);
            case ExportKind.Custom:
                return StringPool.GetString(744486597);
            // Any value other than Default or Custom throws ArgumentOutOfRangeException.
            default:
                throw new ArgumentOutOfRangeException(nameof(kind));
        }
    }
}

/*
 * Checks that an uploaded building exists, has non-negative building and base ids and a non-empty
 * name, and reports failures with one shared text joining the cannot-upload notice and a
 * contact-support hint.
 */
using System;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;

internal sealed class BuildingValidator : EntityValidator2<PluginWeb_Building>
{
    public BuildingValidator()
    {
        RuleFor(x => x).NotNull()
            .WithMessage(MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.SelectedObjectsCannotBeUploaded, MessageCatalog.ContactSupportIfPersists }).ToPlainText());
        // In FluentValidation, WithMessage replaces only the message of the last validator in its
        // chain, here the check against LongId zero.
        RuleFor(x => x.BuildingId).NotNull().NotEmpty().GreaterThanOrEqualTo((LongId)0L)
            .WithMessage(MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.SelectedObjectsCannotBeUploaded, MessageCatalog.ContactSupportIfPersists }).ToPlainText());
        RuleFor(x => x.BuildingBaseId).NotNull().NotEmpty().GreaterThanOrEqualTo((LongId)0L)
            .WithMessage(MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.SelectedObjectsCannotBeUploaded, MessageCatalog.ContactSupportIfPersists }).ToPlainText());
        RuleFor(x => x.Name).NotNull().NotEmpty()
            .WithMessage(MessageCatalog.FromItems(new MessageCatalog.IMessage[] { MessageCatalog.SelectedObjectsCannotBeUploaded, MessageCatalog.ContactSupportIfPersists }).ToPlainText());
    }

    [Serializable]
    private sealed class InstanceHolder
    {
        /// <summary>
        /// Being static readonly, this single instance is created once, when the holder type is
        /// first initialized.
        /// </summary>
        public static readonly InstanceHolder Instance = new InstanceHolder();
    }
}

/*
 * Mutable record of one document's metadata, exposed through get/set method pairs that store
 * values as given, without validation. The version is nullable, so "no version" stays distinct
 * from 0. An unset creation time holds DateTime's default value.
 */
using System;

#nullable disable
public sealed class DocumentRecord
{
  private long documentId;
  /// <summary>
  /// Null means no version was set. It is kept apart from any numeric version, including 0.
  /// </summary>
  private long? version;
  private string title;
  private StampedValue owner;
  private string author;
  private DateTime createdAt;
  private string category;
  private string format;
  private string language;
  private string summary;
  /// <summary>
  /// Holds the reference as given. The getter returns the same object, so changes made through it
  /// are visible here.
  /// </summary>
  private AuthSettings attachment;

  public long GetDocumentId() => this.documentId;

  public void SetDocumentId(long value) => this.documentId = value;

  public long? GetVersion() => this.version;

  public void SetVersion(long? value) => this.version = value;

  public string GetTitle() => this.title;

  public void SetTitle(string value) => this.title = value;

  public StampedValue GetOwner() => this.owner;

  public void SetOwner(StampedValue value) => this.owner = value;

  public string GetAuthor() => this.author;

  public void SetAuthor(string value) => this.author = value;

  public DateTime GetCreatedAt() => this.createdAt;

  public void SetCreatedAt(DateTime value) => this.createdAt = value;

  public string GetCategory() => this.category;

  public void SetCategory(string value) => this.category = value;

  public string GetFormat() => this.format;

  public void SetFormat(string value) => this.format = value;

  public string GetLanguage() => this.language;

  public void SetLanguage(string value) => this.language = value;

  public string GetSummary() => this.summary;

  public void SetSummary(string value) => this.summary = value;

  public AuthSettings GetAttachment() => this.attachment;

  public void SetAttachment(AuthSettings value) => this.attachment = value;
}

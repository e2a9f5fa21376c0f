/*
 * Abstract base holding metadata shared by records: code, long version, name, creation time,
 * category, kind, detail, tag and integer priority. Every accessor only stores or returns its
 * field, with no validation. Until a setter is called, strings are null, numbers are zero and the
 * creation time is default(DateTime).
 */
using System;

public abstract class RecordBase {
  private string   code;
  private long     version;
  private string   name;
  private DateTime createdAt;
  private string   category;
  private string   kind;
  private string   detail;
  private string   tag;
  private int      priority;

  public string GetCode() => code;

  public void SetCode(string value) {
    code = value;
  }

  public long GetVersion() => version;

  public void SetVersion(long value) {
    version = value;
  }

  public string GetName() => name;

  public void SetName(string value) {
    name = value;
  }

  public DateTime GetCreatedAt() => createdAt;

  public void SetCreatedAt(DateTime value) {
    createdAt = value;
  }

  public string GetCategory() => category;

  public void SetCategory(string value) {
    category = value;
  }

  public string GetKind() => kind;

  public void SetKind(string value) {
    kind = value;
  }

  public string GetDetail() => detail;

  public void SetDetail(string value) {
    detail = value;
  }

  public string GetTag() => tag;

  public void SetTag(string value) {
    tag = value;
  }

  public int GetPriority() => priority;

  public void SetPriority(int value) {
    priority = value;
  }
}

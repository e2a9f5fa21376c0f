/// <summary>
/// Plugin data copied from another PluginData2. The constructor takes over the source's scale,
/// tags, version, Guid and both name values, then sets the title to empty and the hidden, locked
/// and read-only flags to false. Path is computed on every read by passing the current title to
/// LevelMapper.GetLevel, so it follows SetTitle.
/// </summary>
public sealed class ObjectCopy : PluginData2
{
   private string title;
   private bool isHidden;
   private bool isLocked;
   private bool isReadOnly;

   public ObjectCopy(PluginData2 source)
   {
      SetScale(source.GetScale());
      Tags = source.Tags;
      SetVersion(source.GetVersion());
      Guid = source.Guid;
      Name = source.Name;
      SetName(source.GetName());
      SetTitle(string.Empty);
      SetIsHidden(false);
      SetIsLocked(false);
      SetIsReadOnly(false);
   }

   public string GetTitle()
   {
      return title;
   }

   public void SetTitle(string value)
   {
      title = value;
   }

   public bool GetIsHidden()
   {
      return isHidden;
   }

   public void SetIsHidden(bool value)
   {
      isHidden = value;
   }

   public bool GetIsLocked()
   {
      return isLocked;
   }

   public void SetIsLocked(bool value)
   {
      isLocked = value;
   }

   public bool GetIsReadOnly()
   {
      return isReadOnly;
   }

   public void SetIsReadOnly(bool value)
   {
      isReadOnly = value;
   }

   public DrawingStyle Path
   {
      get
      {
         return LevelMapper.GetLevel(GetTitle());
      }
   }
}

/// <summary>
/// Exposes a single LongId context; IProjectEntry extends it.
/// </summary>
public interface IContextProvider {
    LongId GetContext();
}

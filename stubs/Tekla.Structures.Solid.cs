// Stand-in for the Tekla Structures Open API (Tekla.Structures.Solid), not Tekla's code.
namespace Tekla.Structures.Solid
{
    /// <summary>The solid shape of a model object.</summary>
    public interface ISolid
    {
    }
}

namespace SharpFont
{
    /// <summary>
    /// A point of a glyph outline as FreeType gives it (FT_Vector): X and Y in 16.16 fixed point.
    /// The rest of the SharpFont stand-in is 001_Garmeza/src/Plugin/Hatch_Building_Wrapper/SHXFontFile/SharpFont.cs.
    /// </summary>
    public struct FTVector
    {
        public Fixed16Dot16 X { get; set; }

        public Fixed16Dot16 Y { get; set; }
    }
}

// Stand-in for the SharpFont package (not served here): the part of the SharpFont API (a .NET binding of the FreeType library) that the font readers of this
// program call (FontFace, FontLoader, RenderWriter, MapPrintExporter). The SharpFont package is not served
// here, so this file binds FreeType itself the way SharpFont does: P/Invoke into the native "freetype6"
// library (freetype6.dll beside the program on Windows; on Mono a dllmap to libfreetype.so.6).
// FreeType's structures are read field by field; their C "long" is 32 bits on Windows and pointer-sized elsewhere.
// SharpFont.FTVector (an outline point, X and Y of type Fixed16Dot16) is written by another part of the program.
using System;
using System.Runtime.InteropServices;

namespace SharpFont
{
    /// <summary> FreeType error codes (fterrdef.h) that callers look at. </summary>
    public enum Error
    {
        Ok = 0x00,
        CannotOpenResource = 0x01,
        UnknownFileFormat = 0x02,
        InvalidFileFormat = 0x03,
        InvalidArgument = 0x06,
        UnimplementedFeature = 0x07,
        InvalidGlyphIndex = 0x10,
        InvalidCharacterCode = 0x11,
        InvalidGlyphFormat = 0x12,
        InvalidOutline = 0x14,
        InvalidPixelSize = 0x17,
        InvalidHandle = 0x20,
        InvalidLibraryHandle = 0x21,
        InvalidFaceHandle = 0x23,
        InvalidCharMapHandle = 0x26,
        OutOfMemory = 0x40,
        InvalidOpcode = 0x80,
        StackOverflow = 0x82,
        ExecutionTooLong = 0x8B,
        TableMissing = 0x8E,
        CMapTableMissing = 0x92
    }

    /// <summary> A FreeType call failed. </summary>
    public class FreeTypeException : Exception
    {
        public FreeTypeException(Error error)
            : base("FreeType error: " + error + " (0x" + ((int)error).ToString("X2") + ")")
        {
            Error = error;
        }

        public Error Error { get; }
    }

    /// <summary> A 26.6 fixed point number (the unit of glyph metrics and char sizes). </summary>
    public struct Fixed26Dot6
    {
        private readonly long value;

        private Fixed26Dot6(long raw)
        {
            value = raw;
        }

        public static Fixed26Dot6 FromRawValue(long raw)
        {
            return new Fixed26Dot6(raw);
        }

        public long Value => value;

        public double ToDouble()
        {
            return value / 64.0;
        }

        public static explicit operator Fixed26Dot6(double d)
        {
            return new Fixed26Dot6((long)Math.Round(d * 64.0));
        }

        public static explicit operator double(Fixed26Dot6 f)
        {
            return f.ToDouble();
        }

        public static Fixed26Dot6 operator +(Fixed26Dot6 a, Fixed26Dot6 b)
        {
            return new Fixed26Dot6(a.value + b.value);
        }

        public static Fixed26Dot6 operator -(Fixed26Dot6 a, Fixed26Dot6 b)
        {
            return new Fixed26Dot6(a.value - b.value);
        }

        public override string ToString()
        {
            return ToDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary> A 16.16 fixed point number (advances from FT_Get_Advance, outline coordinates). </summary>
    public struct Fixed16Dot16
    {
        private readonly long value;

        private Fixed16Dot16(long raw)
        {
            value = raw;
        }

        public static Fixed16Dot16 FromRawValue(long raw)
        {
            return new Fixed16Dot16(raw);
        }

        public long Value => value;

        public double ToDouble()
        {
            return value / 65536.0;
        }

        public static explicit operator Fixed16Dot16(double d)
        {
            return new Fixed16Dot16((long)Math.Round(d * 65536.0));
        }

        public static explicit operator double(Fixed16Dot16 f)
        {
            return f.ToDouble();
        }

        public override string ToString()
        {
            return ToDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary> A 2x2 transform in 16.16 (FT_Matrix); 0x10000 is 1.0. </summary>
    public struct FTMatrix
    {
        public FTMatrix(int xx, int xy, int yx, int yy)
        {
            XX = xx;
            XY = xy;
            YX = yx;
            YY = yy;
        }

        public int XX;
        public int XY;
        public int YX;
        public int YY;
    }

    /// <summary> A kerning vector in 26.6 (FT_Get_Kerning). </summary>
    public struct FTVector26Dot6
    {
        public FTVector26Dot6(Fixed26Dot6 x, Fixed26Dot6 y)
        {
            X = x;
            Y = y;
        }

        public Fixed26Dot6 X { get; }

        public Fixed26Dot6 Y { get; }
    }

    [Flags]
    public enum StyleFlags
    {
        None = 0,
        Italic = 1,
        Bold = 2
    }

    [Flags]
    public enum LoadFlags
    {
        Default = 0x0,
        NoScale = 0x1,
        NoHinting = 0x2,
        Render = 0x4,
        NoBitmap = 0x8,
        ForceAutohint = 0x20,
        Pedantic = 0x80,
        NoRecurse = 0x400,
        IgnoreTransform = 0x800,
        Monochrome = 0x1000,
        LinearDesign = 0x2000,
        NoAutohint = 0x8000
    }

    public enum LoadTarget
    {
        Normal = 0,
        Light = 1 << 16,
        Mono = 2 << 16,
        Lcd = 3 << 16,
        VerticalLcd = 4 << 16
    }

    public enum KerningMode
    {
        Default = 0,
        Unfitted = 1,
        Unscaled = 2
    }

    /// <summary> A charmap encoding (FT_Encoding, a four letter tag). </summary>
    public enum Encoding : uint
    {
        None = 0,
        MicrosoftSymbol = ('s' << 24) | ('y' << 16) | ('m' << 8) | 'b',
        Unicode = ('u' << 24) | ('n' << 16) | ('i' << 8) | 'c',
        AppleRoman = ('a' << 24) | ('r' << 16) | ('m' << 8) | 'n'
    }

    /// <summary> The FreeType library instance; FreeType is started when the first face is opened. </summary>
    public sealed class Library : IDisposable
    {
        private IntPtr handle;

        public bool IsDisposed { get; private set; }

        internal IntPtr Handle
        {
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(Library));
                }
                if (handle == IntPtr.Zero)
                {
                    Native.Check(Native.FT_Init_FreeType(out handle));
                }
                return handle;
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            if (handle != IntPtr.Zero)
            {
                Native.FT_Done_FreeType(handle);
                handle = IntPtr.Zero;
            }
        }
    }

    /// <summary> One charmap of a face (FT_CharMapRec). </summary>
    public sealed class CharMap
    {
        internal CharMap(IntPtr reference)
        {
            Reference = reference;
            Encoding = (Encoding)(uint)Marshal.ReadInt32(reference, Native.CharMapEncoding);
            PlatformId = (TrueType.PlatformId)(ushort)Marshal.ReadInt16(reference, Native.CharMapPlatformId);
            EncodingId = (ushort)Marshal.ReadInt16(reference, Native.CharMapPlatformId + 2);
        }

        internal IntPtr Reference { get; }

        public Encoding Encoding { get; }

        public TrueType.PlatformId PlatformId { get; }

        public ushort EncodingId { get; }
    }

    public sealed class SizeMetrics
    {
        internal SizeMetrics(Fixed26Dot6 ascender, Fixed26Dot6 descender, Fixed26Dot6 height)
        {
            Ascender = ascender;
            Descender = descender;
            Height = height;
        }

        public Fixed26Dot6 Ascender { get; }

        public Fixed26Dot6 Descender { get; }

        public Fixed26Dot6 Height { get; }
    }

    /// <summary> The active size of a face (FT_SizeRec). </summary>
    public sealed class FTSize
    {
        internal FTSize(IntPtr reference)
        {
            int m = Native.SizeMetrics;
            Metrics = new SizeMetrics(
                Fixed26Dot6.FromRawValue(Native.ReadLong(reference, m + Native.SizeMetricsAscender)),
                Fixed26Dot6.FromRawValue(Native.ReadLong(reference, m + Native.SizeMetricsAscender + Native.L)),
                Fixed26Dot6.FromRawValue(Native.ReadLong(reference, m + Native.SizeMetricsAscender + 2 * Native.L)));
        }

        public SizeMetrics Metrics { get; }
    }

    /// <summary> The metrics of the loaded glyph (FT_Glyph_Metrics, 26.6). </summary>
    public sealed class GlyphMetrics
    {
        internal GlyphMetrics(IntPtr metrics)
        {
            Width = Read(metrics, 0);
            Height = Read(metrics, 1);
            HorizontalBearingX = Read(metrics, 2);
            HorizontalBearingY = Read(metrics, 3);
            HorizontalAdvance = Read(metrics, 4);
            VerticalBearingX = Read(metrics, 5);
            VerticalBearingY = Read(metrics, 6);
            VerticalAdvance = Read(metrics, 7);
        }

        private static Fixed26Dot6 Read(IntPtr metrics, int index)
        {
            return Fixed26Dot6.FromRawValue(Native.ReadLong(metrics, index * Native.L));
        }

        public Fixed26Dot6 Width { get; }
        public Fixed26Dot6 Height { get; }
        public Fixed26Dot6 HorizontalBearingX { get; }
        public Fixed26Dot6 HorizontalBearingY { get; }
        public Fixed26Dot6 HorizontalAdvance { get; }
        public Fixed26Dot6 VerticalBearingX { get; }
        public Fixed26Dot6 VerticalBearingY { get; }
        public Fixed26Dot6 VerticalAdvance { get; }
    }

    /// <summary> The outline of the loaded glyph (FT_Outline), copied out of FreeType. </summary>
    public sealed class Outline
    {
        internal Outline(IntPtr outline)
        {
            int contourCount = (ushort)Marshal.ReadInt16(outline, 0);
            int pointCount = (ushort)Marshal.ReadInt16(outline, 2);
            int p = Native.Align(4, Native.P);
            IntPtr points = Marshal.ReadIntPtr(outline, p);
            IntPtr tags = Marshal.ReadIntPtr(outline, p + Native.P);
            IntPtr contours = Marshal.ReadIntPtr(outline, p + 2 * Native.P);
            if (pointCount > 0 && points != IntPtr.Zero)
            {
                Points = new FTVector[pointCount];
                for (int i = 0; i < pointCount; i++)
                {
                    Points[i] = new FTVector
                    {
                        X = Fixed16Dot16.FromRawValue(Native.ReadLong(points, 2 * i * Native.L)),
                        Y = Fixed16Dot16.FromRawValue(Native.ReadLong(points, (2 * i + 1) * Native.L))
                    };
                }
                Tags = new byte[pointCount];
                Marshal.Copy(tags, Tags, 0, pointCount);
            }
            if (contourCount > 0 && contours != IntPtr.Zero)
            {
                Contours = new short[contourCount];
                Marshal.Copy(contours, Contours, 0, contourCount);
            }
        }

        public FTVector[] Points { get; }

        public byte[] Tags { get; }

        public short[] Contours { get; }
    }

    /// <summary> The glyph slot of a face after LoadGlyph/LoadChar (FT_GlyphSlotRec). </summary>
    public sealed class GlyphSlot
    {
        internal GlyphSlot(IntPtr reference)
        {
            Metrics = new GlyphMetrics(reference + Native.SlotMetrics);
            Outline = new Outline(reference + Native.SlotOutline);
        }

        public GlyphMetrics Metrics { get; }

        public Outline Outline { get; }
    }

    /// <summary> A font face loaded from memory (FT_Face). </summary>
    public sealed class Face : IDisposable
    {
        private IntPtr reference;

        private IntPtr fontData;

        private readonly Library library;

        public Face(Library library, byte[] file, int faceIndex)
        {
            if (library == null)
            {
                throw new ArgumentNullException(nameof(library));
            }
            if (file == null || file.Length == 0)
            {
                throw new ArgumentNullException(nameof(file));
            }
            this.library = library;
            fontData = Marshal.AllocHGlobal(file.Length);
            Marshal.Copy(file, 0, fontData, file.Length);
            Error error = Native.FT_New_Memory_Face(library.Handle, fontData, (IntPtr)file.Length, (IntPtr)faceIndex, out reference);
            if (error != Error.Ok)
            {
                Marshal.FreeHGlobal(fontData);
                fontData = IntPtr.Zero;
                throw new FreeTypeException(error);
            }
        }

        public bool IsDisposed { get; private set; }

        private IntPtr Reference
        {
            get
            {
                if (IsDisposed || library.IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(Face));
                }
                return reference;
            }
        }

        private long FaceFlags => Native.ReadLong(Reference, Native.FaceFlags);

        public bool IsScalable => (FaceFlags & 0x1) != 0;

        public bool HasKerning => (FaceFlags & 0x40) != 0;

        public bool HasGlyphNames => (FaceFlags & 0x200) != 0;

        public int FaceIndex => (int)(Native.ReadLong(Reference, Native.FaceIndex) & 0xFFFF);

        public StyleFlags StyleFlags => (StyleFlags)(Native.ReadLong(Reference, Native.FaceStyleFlags) & 0xFFFF);

        public string FamilyName => Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(Reference, Native.FaceFamilyName));

        public int CharmapsCount => Marshal.ReadInt32(Reference, Native.FaceNumCharmaps);

        public CharMap[] CharMaps
        {
            get
            {
                int count = CharmapsCount;
                IntPtr list = Marshal.ReadIntPtr(Reference, Native.FaceCharmaps);
                if (count == 0 || list == IntPtr.Zero)
                {
                    return null;
                }
                CharMap[] maps = new CharMap[count];
                for (int i = 0; i < count; i++)
                {
                    maps[i] = new CharMap(Marshal.ReadIntPtr(list, i * Native.P));
                }
                return maps;
            }
        }

        public FTSize Size => new FTSize(Marshal.ReadIntPtr(Reference, Native.FaceSize));

        public GlyphSlot Glyph => new GlyphSlot(Marshal.ReadIntPtr(Reference, Native.FaceGlyph));

        public void SetCharSize(Fixed26Dot6 width, Fixed26Dot6 height, uint horizontalResolution, uint verticalResolution)
        {
            Native.Check(Native.FT_Set_Char_Size(Reference, (IntPtr)width.Value, (IntPtr)height.Value, horizontalResolution, verticalResolution));
        }

        public void SetTransform(FTMatrix matrix)
        {
            IntPtr m = Marshal.AllocHGlobal(4 * 8);
            try
            {
                Native.WriteLong(m, 0, matrix.XX);
                Native.WriteLong(m, Native.L, matrix.XY);
                Native.WriteLong(m, 2 * Native.L, matrix.YX);
                Native.WriteLong(m, 3 * Native.L, matrix.YY);
                Native.FT_Set_Transform(Reference, m, IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeHGlobal(m);
            }
        }

        public void SetCharmap(CharMap charmap)
        {
            if (charmap == null)
            {
                throw new ArgumentNullException(nameof(charmap));
            }
            Native.Check(Native.FT_Set_Charmap(Reference, charmap.Reference));
        }

        public uint GetFirstChar(out uint glyphIndex)
        {
            return Native.ULong(Native.FT_Get_First_Char(Reference, out glyphIndex));
        }

        public uint GetCharIndex(uint charCode)
        {
            return Native.FT_Get_Char_Index(Reference, (UIntPtr)charCode);
        }

        public Fixed16Dot16 GetAdvance(uint glyphIndex, LoadFlags flags)
        {
            IntPtr value = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64(value, 0);
                Native.Check(Native.FT_Get_Advance(Reference, glyphIndex, (int)flags, value));
                return Fixed16Dot16.FromRawValue(Native.ReadLong(value, 0));
            }
            finally
            {
                Marshal.FreeHGlobal(value);
            }
        }

        public void LoadGlyph(uint glyphIndex, LoadFlags flags, LoadTarget target)
        {
            Native.Check(Native.FT_Load_Glyph(Reference, glyphIndex, (int)flags | (int)target));
        }

        public void LoadChar(uint charCode, LoadFlags flags, LoadTarget target)
        {
            Native.Check(Native.FT_Load_Char(Reference, (UIntPtr)charCode, (int)flags | (int)target));
        }

        public uint GetCidFromGlyphIndex(uint glyphIndex)
        {
            uint cid;
            Native.Check(Native.FT_Get_CID_From_Glyph_Index(Reference, glyphIndex, out cid));
            return cid;
        }

        public string GetGlyphName(uint glyphIndex, int bufferSize)
        {
            byte[] buffer = new byte[Math.Max(bufferSize, 1)];
            Native.Check(Native.FT_Get_Glyph_Name(Reference, glyphIndex, buffer, (uint)buffer.Length));
            int length = Array.IndexOf(buffer, (byte)0);
            return System.Text.Encoding.ASCII.GetString(buffer, 0, length < 0 ? buffer.Length : length);
        }

        public FTVector26Dot6 GetKerning(uint leftGlyph, uint rightGlyph, KerningMode mode)
        {
            IntPtr vector = Marshal.AllocHGlobal(16);
            try
            {
                Marshal.WriteInt64(vector, 0, 0);
                Marshal.WriteInt64(vector, 8, 0);
                Native.Check(Native.FT_Get_Kerning(Reference, leftGlyph, rightGlyph, (uint)mode, vector));
                return new FTVector26Dot6(
                    Fixed26Dot6.FromRawValue(Native.ReadLong(vector, 0)),
                    Fixed26Dot6.FromRawValue(Native.ReadLong(vector, Native.L)));
            }
            finally
            {
                Marshal.FreeHGlobal(vector);
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            if (reference != IntPtr.Zero && !library.IsDisposed)
            {
                Native.FT_Done_Face(reference);
            }
            reference = IntPtr.Zero;
            if (fontData != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(fontData);
                fontData = IntPtr.Zero;
            }
        }
    }

    /// <summary> The FreeType entry points and the offsets of the structure fields that are read. </summary>
    internal static class Native
    {
        private const string Dll = "freetype6";

        /// <summary> Size of C long (FT_Long, FT_Pos, FT_Fixed): 4 on Windows, pointer size elsewhere. </summary>
        internal static readonly int L = Environment.OSVersion.Platform == PlatformID.Win32NT ? 4 : IntPtr.Size;

        internal static readonly int P = IntPtr.Size;

        // FT_FaceRec
        internal static readonly int FaceIndex;
        internal static readonly int FaceFlags;
        internal static readonly int FaceStyleFlags;
        internal static readonly int FaceFamilyName;
        internal static readonly int FaceNumCharmaps;
        internal static readonly int FaceCharmaps;
        internal static readonly int FaceGlyph;
        internal static readonly int FaceSize;

        // FT_SizeRec
        internal static readonly int SizeMetrics;
        internal static readonly int SizeMetricsAscender;

        // FT_GlyphSlotRec
        internal static readonly int SlotMetrics;
        internal static readonly int SlotOutline;

        // FT_CharMapRec
        internal static readonly int CharMapEncoding;
        internal static readonly int CharMapPlatformId;

        static Native()
        {
            int o = 0;
            Field(ref o, L, L);                 // num_faces
            FaceIndex = Field(ref o, L, L);
            FaceFlags = Field(ref o, L, L);
            FaceStyleFlags = Field(ref o, L, L);
            Field(ref o, L, L);                 // num_glyphs
            FaceFamilyName = Field(ref o, P, P);
            Field(ref o, P, P);                 // style_name
            Field(ref o, 4, 4);                 // num_fixed_sizes
            Field(ref o, P, P);                 // available_sizes
            FaceNumCharmaps = Field(ref o, 4, 4);
            FaceCharmaps = Field(ref o, P, P);
            Field(ref o, 2 * P, P);             // generic
            Field(ref o, 4 * L, L);             // bbox
            Field(ref o, 16, 2);                // units_per_EM .. underline_thickness
            FaceGlyph = Field(ref o, P, P);
            FaceSize = Field(ref o, P, P);

            o = 0;
            Field(ref o, P, P);                 // face
            Field(ref o, 2 * P, P);             // generic
            SizeMetrics = Align(o, L);
            // x_ppem, y_ppem, x_scale, y_scale, then ascender, descender, height
            SizeMetricsAscender = Align(4, L) + 2 * L;

            o = 0;
            Field(ref o, 3 * P, P);             // library, face, next
            Field(ref o, 4, 4);                 // glyph_index
            Field(ref o, 2 * P, P);             // generic
            SlotMetrics = Field(ref o, 8 * L, L);
            Field(ref o, 2 * L, L);             // linearHoriAdvance, linearVertAdvance
            Field(ref o, 2 * L, L);             // advance
            Field(ref o, 4, 4);                 // format
            int bitmap = 0;
            Field(ref bitmap, 12, 4);           // rows, width, pitch
            Field(ref bitmap, P, P);            // buffer
            Field(ref bitmap, 4, 2);            // num_grays, pixel_mode, palette_mode
            Field(ref bitmap, P, P);            // palette
            Field(ref o, Align(bitmap, P), P);  // bitmap
            Field(ref o, 8, 4);                 // bitmap_left, bitmap_top
            SlotOutline = Align(o, P);

            o = 0;
            Field(ref o, P, P);                 // face
            CharMapEncoding = Field(ref o, 4, 4);
            CharMapPlatformId = Field(ref o, 2, 2);
        }

        internal static int Align(int offset, int alignment)
        {
            return (offset + alignment - 1) / alignment * alignment;
        }

        private static int Field(ref int offset, int size, int alignment)
        {
            int at = Align(offset, alignment);
            offset = at + size;
            return at;
        }

        internal static long ReadLong(IntPtr address, int offset)
        {
            return L == 4 ? Marshal.ReadInt32(address, offset) : Marshal.ReadInt64(address, offset);
        }

        internal static void WriteLong(IntPtr address, int offset, long value)
        {
            if (L == 4)
            {
                Marshal.WriteInt32(address, offset, (int)value);
            }
            else
            {
                Marshal.WriteInt64(address, offset, value);
            }
        }

        internal static uint ULong(UIntPtr value)
        {
            return (uint)((ulong)value & 0xFFFFFFFFUL);
        }

        internal static void Check(Error error)
        {
            if (error != Error.Ok)
            {
                throw new FreeTypeException(error);
            }
        }

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Init_FreeType(out IntPtr library);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Done_FreeType(IntPtr library);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_New_Memory_Face(IntPtr library, IntPtr fileBase, IntPtr fileSize, IntPtr faceIndex, out IntPtr face);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Done_Face(IntPtr face);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Set_Char_Size(IntPtr face, IntPtr charWidth, IntPtr charHeight, uint horzResolution, uint vertResolution);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void FT_Set_Transform(IntPtr face, IntPtr matrix, IntPtr delta);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Set_Charmap(IntPtr face, IntPtr charmap);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern UIntPtr FT_Get_First_Char(IntPtr face, out uint glyphIndex);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint FT_Get_Char_Index(IntPtr face, UIntPtr charCode);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Get_Advance(IntPtr face, uint glyphIndex, int loadFlags, IntPtr advance);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Load_Glyph(IntPtr face, uint glyphIndex, int loadFlags);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Load_Char(IntPtr face, UIntPtr charCode, int loadFlags);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Get_CID_From_Glyph_Index(IntPtr face, uint glyphIndex, out uint cid);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Get_Glyph_Name(IntPtr face, uint glyphIndex, byte[] buffer, uint bufferMax);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Error FT_Get_Kerning(IntPtr face, uint leftGlyph, uint rightGlyph, uint kernMode, IntPtr kerning);
    }
}

namespace SharpFont.TrueType
{
    /// <summary> The platform of a charmap (TT_PLATFORM_*). </summary>
    public enum PlatformId : ushort
    {
        AppleUnicode = 0,
        Macintosh = 1,
        Iso = 2,
        Microsoft = 3,
        Custom = 4,
        Adobe = 7
    }
}

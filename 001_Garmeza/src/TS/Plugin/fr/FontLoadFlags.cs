using System;

/// <summary>
/// How FontLoader.LoadFace reads a font: as it is (Default), emboldened, slanted (italic: FontFace sets a shear transform),
/// or with its glyph contours merged into filled outlines.
/// </summary>
[Flags]
internal enum FontLoadFlags
{
    Default = 0,
    Bold = 1,
    Italic = 2,
    Filled = 4
}

/// <summary>
/// The kind of a data block of the geometry writer (DataBlockCollection): which writer fills the block.
/// kd_null_writer marks a free block.
/// </summary>
internal enum BlockWriterKind
{
	kd_null_writer,
	kdpos_writer,
	kdpos_delta_writer,
	kdint_writer,
	kdint_colored_writer,
	kdint_three_delta_writer,
	kdu16_colored_writer,
	kducolored_writer
}

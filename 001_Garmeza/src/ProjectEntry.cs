/*
 * Data-contract request typed on UserGroupContainer whose ProjectId must be present when
 * deserialized.
 */
using System.Runtime.Serialization;

[DataContract]
internal sealed class ProjectEntry : RequestBase<UserGroupContainer>
{
	[DataMember(IsRequired = true)]
	public long ProjectId
	{
		get;
		set;
	}
}

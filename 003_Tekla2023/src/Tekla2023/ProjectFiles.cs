/*
 * Request typed for ProjectInfo that carries two ids and a file list.
 */
using System.Collections.Generic;



internal sealed class ProjectFiles : RequestBase<ProjectInfo>

{

    public long ProjectID { get; set; }



    public List<ProjectFile3> Files { get; set; }



    public long BuildingBaseID { get; set; }

}

/*
 * Builds the ordered list of file property handlers: five handlers always, three more only when
 * the flag is true, and the title handler added last either way.
 */
using System.Collections.Generic;

public class DefaultPipeline : FileListHolder
{
    public DefaultPipeline(bool getSitePluginsPlugins)
    {
        SetFiles(new List<FilePropertyHandler>
        {
            new LastUploadDateProvider(),
            new BoxFolderPropertyProvider(),
            new PropertiesConfig_Discipline(),
            new DisciplinePropertyProvider(),
            new IfcProperty(),
        });

        if (getSitePluginsPlugins)
        {
            GetFiles().Add(new CadFilePropertyProvider());
            GetFiles().Add(new ModelProperty());
            GetFiles().Add(new FileNamePropertyProvider());
        }

        GetFiles().Add(new CadTitlePropertyHandler());
    }
}

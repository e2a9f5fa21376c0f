using System.Collections.Generic;

public class DefaultPipeline : FileListHolder
{
    public DefaultPipeline(bool getSitePluginsPlugins)
    {
        SetFiles(new List<FilePropertyHandler>
        {
            new LastUploadDateProvider(),
            new DocumentPropertyProvider(),
            new DisciplineIds(),
            new DisciplinePropertyProvider(),
            new IfcProperty(),
        });

        if (getSitePluginsPlugins)
        {
            GetFiles().Add(new SiteFilePropertyProvider());
            GetFiles().Add(new ModelProperty());
            GetFiles().Add(new FileNamePropertyProvider());
        }

        GetFiles().Add(new CadTitlePropertyHandler());
    }
}

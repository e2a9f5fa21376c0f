using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorProperty
    {

        public long PropertyDefinitionMasterID { get; set; }
        public PropertyTypeEnum PropertyType { get; set; }


        // magic property to make the dotnet serializer work
        public String DummyString { get; set; }

        // magic property to make the dotnet serializer work
        public DateTime? DummyDateTime { get; set; }

        public List<String> DropdownValues { get; set; }

        public String PropertyName { get; set; }

    }
}

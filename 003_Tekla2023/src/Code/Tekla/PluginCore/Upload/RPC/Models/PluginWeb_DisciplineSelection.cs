/*
 * Discipline and subdiscipline choice: each has a value, a flag to leave it blank, and a flag with
 * a value for using a constant instead.
 */
using PluginCore.RPC;

namespace PluginCore.Upload.RPC.Models
{
    class PluginWeb_DisciplineSelection
    {
        public string Discipline;
        public string SubDiscipline;
        public bool BlankDiscipline;
        public bool BlankSubDiscipline;
        public bool ConstantDiscipline;
        public bool ConstantSubDiscipline;
        public string ConstantValueDiscipline;
        public string ConstantValueSubDiscipline;
    }
}

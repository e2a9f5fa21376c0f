using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Comments;
using Calbedex.Plugins.Core.Comments.Models.Clash;

namespace Calbedex.Plugins.Core.Comments
{
    /// <summary>
    /// Connects the Clash window commands to the actual implementation.
    /// </summary>
    internal class ClashServiceCommands : AbstractServiceCommand
    {
        #region Private fields
        private readonly IClashTestService _command;
        #endregion

        #region Public constructor

        /// <summary>
        /// The primary constructor.
        /// </summary>
        /// <param name="command">Actual implementation from the Core project</param>
        /// <param name="host">The host of the program. Provides base functionalities.</param>
        internal ClashServiceCommands(IClashTestService command, ComponentHostBase host)
            : base(host)
        {
            this._command = command;
        }

        #endregion

        #region Protected properties

        public override string CommandsNamespace => "clash";

        #endregion

        #region Public methods

        /// <summary>
        /// Creation method.
        /// </summary>
        /// <param name="command">Actual implementation from the Core project</param>
        /// <param name="host">The host of the program. Provides base functionalities.</param>
        /// <returns>The ClashServiceCommand</returns>
        public static ClashServiceCommands GetClashServiceCommands(
            IClashTestService command,
            ComponentHostBase host)
        {
            ClashServiceCommands commands = new ClashServiceCommands(command, host);

            return commands;
        }

        public void SelectClashTest()
        {
            this._command.RunClashTests();
        }

        public List<ClashTestReferenceModel> GetClashTests()
        {
            return this._command.GetClashTestReferences();
        }

        public void OpenImportClashWindow(string clashId, string clashName)
        {
            this._command.OpenImportClashWindow(clashId, clashName);
        }

        public ClashTestModel GetClashTestMetaData(string clashID)
        {
            return this._command.GetClashTest(clashID);
        }

        public List<ClashResultModel> GetBatchClashResult(string clashID, int startIndex, int endIndex)
        {
            return this._command.GetClashResults(clashID, startIndex, endIndex);
        }

        #endregion
    }
}

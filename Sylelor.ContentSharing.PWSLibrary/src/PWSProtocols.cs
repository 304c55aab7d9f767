namespace Sylelor.ContentSharing.PWSLibrary
{
    using System.Collections;
    using Sylelor.ContentSharing.Common;

    /// <summary>
    /// Protocol definition and format for communications necessary with ZAPR
    /// </summary>
    class PWSProtocols {
        /// <summary>
        /// Created on first access to PWSCommandsList and filled once.
        /// </summary>
        private static ArrayList commands;

        public static ArrayList PWSCommandsList
        {
            get
            {
                // The null check and fill are not locked, so concurrent first calls may each build
                // and fill a list.
                if (commands == null)
                {
                    commands = new ArrayList();
                    AddCommands();
                }
                return commands;
            }
        }
        private static void AddCommands()
        {
            commands.Add(PWSCommands.ZINGREPLY);
            commands.Add(PWSCommands.ZINGEEDIE);
            commands.Add(PWSCommands.ZAPRAC);
            commands.Add(PWSCommands.HC);
            commands.Add(PWSCommands.ZINGEEPING);
            commands.Add(PWSCommands.GETKA);
        }
    }
}

namespace ValleVan.TemplateProject
{        
    /// <summary>
    /// List of all constant commands for the prime project package
    /// </summary>    
    class PkgCmdIDList
    {
        // Command in Project Template -> Properties
        public const uint cmdidConfiguration = 0x101;
                
        // Commands in Template Editor -> Tabs.        
        public const uint cmdTemplateEditorCompile = 0x21a;
        /// <summary>
        /// Command identifiers; each must match the id declared for the same command in the command
        /// table.
        /// </summary>
        public const uint cmdTemplateEditorRun = 0x21b;
        public const uint cmdTemplateEditorBatchRun = 0x21c;
        public const uint cmdTemplateEditorOnlyOutput = 0x22a;
        public const uint cmdTemplateEditorTemplateCode = 0x22b;
        public const uint cmdTemplateViewLastOutput = 0x23a;
        public const uint cmdTemplateViewTemplateCode = 0x23b;

        //Commands form Template Solution
        public const uint cmdBatchCompile = 0x24a;
        /// <summary>
        /// Commands for defining properties and opening or defining subtemplates.
        /// </summary>
        public const uint cmdTemplateDefineProperty = 0x25a;
        public const uint cmdOpenSubtemplate = 0x25b;
        public const uint cmdDefineSubtemplate = 0x25c;        

        // The template editor handles the commands above under these names.
        public const uint cmdRefreshTemplate = cmdTemplateEditorCompile;
        public const uint cmdExtract = cmdTemplateEditorRun;
        public const uint cmdidTemplateCollapseTo = cmdTemplateEditorOnlyOutput;
        public const uint cmdidOutputCollapseTo = cmdTemplateEditorTemplateCode;
        public const uint cmdidLaunchOutput = cmdTemplateViewLastOutput;
        public const uint cmdidGeneratedCode = cmdTemplateViewTemplateCode;
        public const uint cmdidTemplateProperty = cmdTemplateDefineProperty;
        public const uint cmdidCallSubTemplate = cmdOpenSubtemplate;
        public const uint cmdidSubTemplate = cmdDefineSubtemplate;
    };
}

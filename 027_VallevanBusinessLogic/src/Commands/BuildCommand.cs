/*
 * Builds a build pipeline by adding child commands to the composite in its constructor, in a fixed
 * order. When the project reports that it needs analysis, either a three-step reorganization chain
 * (generate, execute, copy model) or a single inverse impact analysis is queued, depending on the
 * reorganize flag. Metadata generation is queued next if requested, then specification of the
 * target model, and finally creation of the output projects for the active configuration. Messages
 * from the reorganization and metadata children are relayed through OnMessage.
 */
using System;
using Jalnora.Commands;
using Jalnora.KnowledgeBase;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Properties;

namespace Vallevan.BusinessLogic.Commands
{
    public class BuildCommand : CompositeCommand 
    {
        private bool m_Rebuild;
        
        /// <summary>
        /// bRebuild has two effects: it makes the specification Complete and makes metadata
        /// generation cover every object instead of only modified ones.
        /// </summary>
        public BuildCommand(VallevanProject project, bool bReorganizeIfNeeded, string frameworkdirectory, string activeconfig, bool bRebuild, bool generateUIMetadata)
            : base(project)
        {
            m_Rebuild = bRebuild;

            // Set before any child is created, because the reorganization child later reads
            // ProjectLanguage through this loader.
            project.TargetModel.PropertyLoader.Descriptor = PropertyDescriptor.Descriptor;

            if (project.NeedAnalysis())
            {
                if (bReorganizeIfNeeded)
                {
                    GenerateReorganizationCommand prepare = new GenerateReorganizationCommand(project, 1, 2);
                    prepare.AutoClose = false;
                    Add(prepare);

                    ExecuteReorganizationCommand reorg = new ExecuteReorganizationCommand(project, 1, 2, frameworkdirectory);
                    reorg.AutoClose = false;
                    reorg.NewMessage += new SpecifyEventHandler(execReorg_NewMessage);
                    Add(reorg);

                    CopyModelCommand copyModel = new CopyModelCommand(project,
                        1,
                        2);
                    copyModel.AutoClose = false;
                    Add(copyModel);
                }
                else
                {
                    // The alternative to reorganizing is a single impact analysis over the same
                    // model pair, with Inverse set.
                    ImpactAnalysisCommand command = new ImpactAnalysisCommand(project, 1, 2);
                    command.AutoClose = false;
                    command.Inverse = true;
                    Add(command);
                }
            }

            if (generateUIMetadata)
            {
                // Raised while the pipeline is being assembled, so it comes before any metadata
                // has been written.
                OnMessage(150, "Generating Metadata...");
                GenerateMetadataCommand metadataCommand = new GenerateMetadataCommand(project.TargetModel, m_Rebuild);
                metadataCommand.NewMessage += new NotifyMessageHandler(generateMetadata_NewMessage);
                Add(metadataCommand);
            }

            SpecifyCommand specifyCommand = new SpecifyCommand(project, project.TargetModelId, "*");
            if (m_Rebuild)
            {
                specifyCommand.Type = Jalnora.Enums.GXSpecificationType.Complete;
            }
            specifyCommand.AutoClose = false;
            Add(specifyCommand);

            // Queued last, after the specification step, and created without an AutoClose setting.
            CreateProjectsCommand create = new CreateProjectsCommand(project, activeconfig);
            Add(create);
        }
        
        /// <summary>
        /// Metadata notifications carry only text, so they are re-raised with the fixed kind 150.
        /// </summary>
        private void generateMetadata_NewMessage(string message)
        {
            OnMessage(150, message);
        }

        private void execReorg_NewMessage(int kind, string message)
		{
            OnMessage(kind, message);
		}

    }
}

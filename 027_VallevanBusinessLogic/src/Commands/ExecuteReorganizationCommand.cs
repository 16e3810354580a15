/*
 * Compiles and runs the reorganization program for a target model. The response file under the
 * model's Reorganization folder is compiled with csc.exe, or with vbc.exe when the model's
 * ProjectLanguage property is nonzero. If the compiler exits with code 0, the produced
 * Reorganization.exe is run. Standard output from each process is relayed line by line as messages
 * of kind 150.
 */
using System.IO;
using System.Text;
using Jalnora.Commands;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;


namespace Vallevan.BusinessLogic.Commands
{
    public class ExecuteReorganizationCommand : KnowledgeBaseCommand
	{
		private int m_ModelFrom;
		private int m_ModelTo;
        private string m_FrameworkDirectory;
		private GxModel m_TargetModel;


        public ExecuteReorganizationCommand(KnowledgeBase kb, int from, int to, string frameworkDirectory)
			: base(kb)
		{
			m_ModelFrom = from;
            m_FrameworkDirectory = frameworkDirectory;
            m_ModelTo = to;
            // The target model is looked up once, here; both path properties and Do depend on it.
            m_TargetModel = kb.GetModel(to);
			Info = "Running Reorganization ";
		}

        public string FrameworkDirectory
        {
            get { return m_FrameworkDirectory;}
            set { m_FrameworkDirectory = value; }
        }

        private string ReorganizationResponseFile
        {
            get { return  Path.Combine(m_kb.Path, m_TargetModel.RelPath + "\\Reorganization\\Reorganization.rsp");}
        }


        private string ReorganizationFile
        {
            get { return Path.Combine(m_kb.Path, m_TargetModel.RelPath + "\\Reorganization\\bin\\Reorganization.exe"); }
        }

		public override bool Do()
		{
		    BatchProcess compileProcess = new BatchProcess();
		    
            string workingDir = Path.Combine(m_kb.Path, m_TargetModel.RelPath + "\\Reorganization\\");
		    // This changes the current directory of the whole process, not just of the child
		    // processes.
		    Directory.SetCurrentDirectory(workingDir);
		    
            compileProcess.StartInfo.FileName = m_FrameworkDirectory + "\\csc.exe";
			// ProjectLanguage 0 keeps csc.exe; any other value switches to vbc.exe.
			if (m_TargetModel.PropertyLoader.GetNumericProperty("ProjectLanguage") != 0)
			{
                compileProcess.StartInfo.FileName = m_FrameworkDirectory + "\\vbc.exe";
			}
            // The "@" prefix makes the compiler read its options from the quoted response file.
            compileProcess.StartInfo.Arguments = "@\"" + ReorganizationResponseFile + "\"";
		    compileProcess.StartInfo.WorkingDirectory = workingDir;
		    compileProcess.Start();
		    WaitForProcess(compileProcess);
            
            // Only the compiler's exit code decides success. Do returns true once
            // Reorganization.exe has exited, without checking its exit code.
            if (compileProcess.ExitCode == 0)
		    {
		        BatchProcess cmpBatch = new BatchProcess();
		        cmpBatch.StartInfo.FileName = ReorganizationFile;
				cmpBatch.Start();
				WaitForProcess(cmpBatch);
			}
			else
			{
				OnMessage(150,"Compilation Failed");
                return false;
			}
			return true;
		}
		
		/// <summary>
		/// Reads redirected standard output until ReadLine returns null at end of stream,
		/// forwarding each line as a message. Only after that does it wait for the process to exit.
		/// </summary>
		public void WaitForProcess(System.Diagnostics.Process process)
		{
			while(true)
			{
				string str = process.StandardOutput.ReadLine();
				if (str == null) break;
				OnMessage(150, str);

			}
			process.WaitForExit();
		}
 

		protected override string CommandText
		{
            get
			{
                StringBuilder cmdText = new StringBuilder();
                // With from 1 and to 2, this yields "GENERATE REORG FROM 1 TO 2 with
                // (execution=2)".
                cmdText.AppendFormat("GENERATE REORG FROM {0} TO {1} with (execution=2)", m_ModelFrom.ToString(), m_ModelTo.ToString());
				return cmdText.ToString();
			}
		}
	}
}

/*
 * Pairs a description text with a RemotingServerProject value, the kind that decides whether
 * client URLs include the server project name. Both are set only in the constructor and are
 * read-only.
 */
namespace Vallevan.AddIns.Remoting.Designers
{
    public class RemotingServerProjectBind
    {
        private string m_Description;
        private RemotingServerProject m_RemotingServerProject;

        public RemotingServerProjectBind(string description, RemotingServerProject remotingServerProject)
        {
            m_Description = description;
            m_RemotingServerProject = remotingServerProject;
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        public RemotingServerProject RemotingServerProject
        {
            get
            {
                return m_RemotingServerProject;
            }
        }
    }
}

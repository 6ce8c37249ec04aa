// Stand-in for the Team Foundation client: the "server" is a folder on this machine, named by a
// file: URL or a plain path.
using System;
using System.IO;
using System.Net;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace Microsoft.TeamFoundation.Client
{
    public class TeamFoundationServer
    {
        private readonly string root;
        private readonly NetworkCredential credential;

        public TeamFoundationServer(string url, NetworkCredential credential)
        {
            Uri uri;
            this.root = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
            this.credential = credential;
        }

        public void EnsureAuthenticated()
        {
            if (!Directory.Exists(root))
            {
                throw new WebException("TF30063: 无法连接到服务器 " + root);
            }
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(VersionControlServer) ? new VersionControlServer(root, credential == null ? null : credential.UserName) : null;
        }
    }
}

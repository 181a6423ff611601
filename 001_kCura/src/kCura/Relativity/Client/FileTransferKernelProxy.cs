/*
 * Supplies the file-transfer proxy's per-transport service file and binding names and releases its
 * channel factory when disposed. The constructor copies certificate and send-timeout settings into
 * the base proxy and loads the file-transfer service and binding maps. The name properties follow
 * the same layout as the record-editing proxy, with one HTTPS binding name and one HTTPS file for
 * both sign-in modes. Dispose should only be called once the base proxy is done with _channel,
 * because it disposes that factory.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Relativity.SDK.Services.Interfaces;

namespace kCura.Relativity.Client
{
	internal class FileTransferKernelProxy : RSAPIClientProxy<IFileTransfer>, IDisposable
	{
		//disposal
		internal bool _disposed;
		#region Private Fields

		private const string FILETRANSFER_FORMS_SVC = "FileTransferForms.svc";
		private const string FILETRANSFER_HTTP_WINAUTH_SVC = "FileTransferWinAuthHTTP.Svc";
		private const string FILETRANSFER_HTTPS_SVC = "FileTransfer.svc";
		private const string FILETRANSFER_NET_FORMS_SVC = "FileTransferNetForms.svc";
		private const string FILETRANSFER_NETTCP_FORMS_SVC = "FileTransferNetTCPForms.svc";
		/// <summary>
		/// Named pipe and TCP with Windows sign-in share this file.
		/// </summary>
		private const string FILETRANSFER_NET_WINAUTH_SVC = "FileTransferNetWinAuth.svc"; //for net namedpipe and net tcp
		//endpoints
		private const string FILETRANSFER_HTTP = "http_IFileTransfer";
		private const string FILETRANSFER_HTTP_WINAUTH = "http_WinAuth_IFileTransfer";
		/// <summary>
		/// Returned by both T_WINAUTH_HTTPS and T_USERPASS_HTTPS.
		/// </summary>
		private const string FILETRANSFER_HTTPS = "https_IFileTransfer";
		private const string FILETRANSFER_NETNAMEDPIPE_FORMS = "netNamedPipe_Forms_IFileTransfer";
		private const string FILETRANSFER_NETNAMEDPIPE_WINAUTH = "netNamedPipe_WinAuth_IFileTransfer";
		private const string FILETRANSFER_NETTCP_FORMS = "netTCP_Forms_IFileTransfer";
		private const string FILETRANSFER_NETTCP_WINAUTH = "netTCP_WinAuth_IFileTransfer";

		#endregion Private Fields

		/// <summary>
		/// Reads settings before any map is set, so a null settings object throws first; no UPN
		/// identity is stored for this proxy.
		/// </summary>
		public FileTransferKernelProxy(RSAPIClientSettings settings)
		{
			SetCertificateFindValue(settings.CertificateFindValue);
			SetCertificateValidationFlag(settings.CertificateValidation);
			SetSendTimeout(settings.SendTimeout);
			_typeToSVCMapping = GetTypeToSVCDictionary(ServiceType.FileTransfer);
			_typeToBindingMapping = GetTypeToBindingDictionary(ServiceType.FileTransfer);
		}

		#region Protected properties
		protected internal override ServiceType ProxyServiceType
		{
			get
			{
				return ServiceType.FileTransfer;
			}
		}
		protected internal override string T_WINAUTH_HTTP_SVC
		{
			get { return FILETRANSFER_HTTP_WINAUTH_SVC; }
		}

		protected internal override string T_WINAUTH_HTTP
		{
			get { return FILETRANSFER_HTTP_WINAUTH; }
		}

		protected internal override string T_WINAUTH_HTTPS_SVC
		{
			get { return FILETRANSFER_HTTPS_SVC; }
		}

		protected internal override string T_WINAUTH_HTTPS
		{
			get { return FILETRANSFER_HTTPS; }
		}

		protected internal override string T_WINAUTH_NETNAMEDPIPE_SVC
		{
			get { return FILETRANSFER_NET_WINAUTH_SVC; }
		}

		protected internal override string T_WINAUTH_NETNAMEDPIPE
		{
			get { return FILETRANSFER_NETNAMEDPIPE_WINAUTH; }
		}

		protected internal override string T_WINAUTH_NETTCP_SVC
		{
			get { return FILETRANSFER_NET_WINAUTH_SVC; }
		}

		protected internal override string T_WINAUTH_NETTCP
		{
			get { return FILETRANSFER_NETTCP_WINAUTH; }
		}

		protected internal override string T_USERPASS_HTTP_SVC
		{
			get { return FILETRANSFER_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_HTTPS
		{
			get { return FILETRANSFER_HTTPS; }
		}

		protected internal override string T_USERPASS_HTTPS_SVC
		{
			get { return FILETRANSFER_HTTPS_SVC; }
		}

		protected internal override string T_USERPASS_HTTP
		{
			get { return FILETRANSFER_HTTP; }
		}

		protected internal override string T_USERPASS_NETNAMEDPIPE_SVC
		{
			get { return FILETRANSFER_NET_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_NETNAMEDPIPE
		{
			get { return FILETRANSFER_NETNAMEDPIPE_FORMS; }
		}

		protected internal override string T_USERPASS_NETTCP_SVC
		{
			get { return FILETRANSFER_NETTCP_FORMS_SVC; }
		}

		protected internal override string T_USERPASS_NETTCP
		{
			get { return FILETRANSFER_NETTCP_FORMS; }
		}

		#endregion Protected properties
		/// <summary>
		/// Passes true so the managed channel factory is released. GC.SuppressFinalize is not
		/// called, and the class declares no finalizer.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// The _disposed guard skips all work while it is true, and only the disposing path
			// touches _channel.
			if (!_disposed)
			{
				//if disposing equals true, dispose all managed resources.
				if (disposing)
				{
					// A null _channel is skipped. The cast reaches ChannelFactory's explicit
					// IDisposable implementation, which closes the factory.
					if (_channel != null)
					{
						// Dispose managed resources.
						((IDisposable)_channel).Dispose();
					}
				}
			}
		}
	}
}

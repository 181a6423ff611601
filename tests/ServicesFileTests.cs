/*
 * Moves files between the client and the in-process services host. Document natives are created
 * from local temp files and downloaded back to a stream or a path, and an object's file fields are
 * uploaded, downloaded, offered by URL and cleared. Upload and FileOf use 8-byte chunks, so short
 * texts span several chunks and raise several progress events. On points any request's TargetField
 * at an object and field. The tests record the client's transfer events in the order they fire,
 * including failure and cancellation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// 001 (kCura.Relativity.Client) against the services stand-in: documents created with their
	/// native file and downloaded back, and file fields uploaded in chunks, downloaded, offered by
	/// URL and cleared, with the transfer events.
	/// </summary>
	[Collection("Services")]
	public class ServicesFileTests
	{
		private readonly ServicesFixture _services;

		public ServicesFileTests(ServicesFixture services)
		{
			_services = services;
		}

		static string TempFile(string text)
		{
			// A fresh GUID name under the temp folder, so tests running at the same time don't
			// share a file.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Sets the target and returns the request it was given, so a call can be made inline;
		/// target is meant to be that request's own Target.
		/// </summary>
		static T On<T>(T request, TargetField target, int objectID, string field)
		{
			target.ObjectArtifactId = objectID;
			target.FieldName = field;
			return request;
		}

		/// <summary>
		/// Uploads the text into the object's file field, in chunks of 8 bytes.
		/// </summary>
		static void Upload(RSAPIClient client, int objectID, string field, string text)
		{
			// Overwrite lets a later upload replace a file already in the field.
			UploadRequest request = new UploadRequest(client.APIOptions) { ChunkSize = 8, Overwrite = true };
			request.Metadata.FileName = TempFile(text);
			// The character count equals the byte count only for single-byte text such as these
			// tests use.
			request.Metadata.FileSize = text.Length;
			client.Upload(On(request, request.Target, objectID, field));
		}

		/// <summary>
		/// A request for the object's file field, downloaded in chunks of 8 bytes.
		/// </summary>
		static FileRequest FileOf(RSAPIClient client, int objectID, string field)
		{
			FileRequest request = new FileRequest(client.APIOptions) { ChunkSize = 8 };
			return On(request, request.Target, objectID, field);
		}

		RSAPIClient ClientWithScan(out int scanID)
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			// A Scan object created with no fields, whose Report and Image file fields the tests
			// fill.
			scanID = client.Repositories.RDO.CreateSingle(new RDO("Scan"));
			return client;
		}

		[Fact]
		public void CreatesDocumentsWithTheirNativesAndDownloadsThem()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			string[] natives = { "first native", "the second native, longer" };
			// Each document's native location field points at a temp file holding its text.
			Document[] documents = natives.Select(text => new Document { Fields = { new FieldValue("Relativity Native File Location", TempFile(text)) } }).ToArray();

			int[] ids = client.Repositories.Document.Create(documents).Results.Select(r => r.Artifact.ArtifactID).ToArray();
			// Without a path, the native comes back as a MemoryStream in Value.
			MemoryStream first = (MemoryStream)client.Repositories.Document.DownloadNative(new Document(ids[0])).Value;
			string secondPath = TempFile("");
			// With a path, the native is written over the empty temp file there.
			client.Repositories.Document.DownloadNative(new Document(ids[1]), secondPath);

			Assert.Equal(natives[0], System.Text.Encoding.UTF8.GetString(first.ToArray()));
			Assert.Equal(natives[1], File.ReadAllText(secondPath));
		}

		[Fact]
		public void UploadsDownloadsOffersAndClearsFileFields()
		{
			int scanID;
			RSAPIClient client = ClientWithScan(out scanID);
			List<string> events = new List<string>();
			// Progress reports a percentage after each chunk. The 20-byte report in 8-byte chunks
			// gives 8/20, 16/20 and 20/20, that is 40, 80 and 100, while the 8-byte image fits one
			// chunk and gives 100 alone.
			client.Progress += e => events.Add("progress " + e.PercentComplete);
			client.UploadComplete += e => events.Add("uploaded " + e.TargetField.FieldName);
			client.DownloadComplete += e => events.Add("downloaded " + e.TargetField.FieldName);
			client.Failure += e => events.Add("failed " + e.Exception.GetType().Name);

			Upload(client, scanID, "Report", "report of 20 bytes..");
			Upload(client, scanID, "Image", "an image");
			MemoryStream report = (MemoryStream)client.Download(FileOf(client, scanID, "Report")).Value;
			string imagePath = TempFile("an older and longer image");
			// Downloading over a longer existing file must leave only the 8 new bytes, as the text
			// and FileSize checks show.
			DownloadResponse image = client.Download(FileOf(client, scanID, "Image"), imagePath);
			DownloadURLRequest urlRequest = new DownloadURLRequest(client.APIOptions) { BaseURI = _services.Host.Root };
			// BaseURI is the host's root; the returned URL is then fetched with a plain WebClient.
			string url = client.GetFileFieldDownloadURL(On(urlRequest, urlRequest.Target, scanID, "Image")).URL;
			string offered = new WebClient().DownloadString(url);
			client.Clear(FileOf(client, scanID, "Image"));
			// Failure from a missing local file, not a fault: on a fault the client closes its
			// channel factory, and Mono's then completes the TransactionScope that it left ambient
			// on the thread that opened it, which breaks later database use on that thread.
			UploadRequest missing = new UploadRequest(client.APIOptions);
			// A path that was never written, so the upload fails locally.
			missing.Metadata.FileName = TempFile("") + ".missing";

			Assert.Equal("report of 20 bytes..", new StreamReader(report).ReadToEnd());
			Assert.Equal("an image", File.ReadAllText(imagePath));
			Assert.Equal(8, image.Metadata.FileSize);
			Assert.Equal("an image", offered);
			// After Clear, the same URL answers 404 Not Found.
			Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)Assert.Throws<WebException>(() => new WebClient().DownloadString(url)).Response).StatusCode);
			// The Failure event fires, and the exception is also thrown to the caller.
			Assert.Throws<FileNotFoundException>(() => client.Upload(On(missing, missing.Target, scanID, "Report")));
			// Events follow call order, with each transfer's progress before its completion and
			// the failure last; Clear and the URL calls add none.
			Assert.Equal(new[] { "progress 40", "progress 80", "progress 100", "uploaded Report", "progress 100", "uploaded Image",
				"progress 40", "progress 80", "progress 100", "downloaded Report", "progress 100", "downloaded Image", "failed FileNotFoundException" }, events);
		}

		[Fact]
		public void CancelledUploadLeavesTheFieldAsItWas()
		{
			int scanID;
			RSAPIClient client = ClientWithScan(out scanID);
			Upload(client, scanID, "Report", "old report");
			List<string> events = new List<string>();
			// Sets CancelTransfer on every progress report, so the upload stops at its first one.
			ProgressEventHandler cancel = e => e.CancelTransfer = true;
			client.Progress += cancel;
			client.Cancel += e => events.Add("cancelled " + e.TargetField.FieldName);
			client.UploadComplete += e => events.Add("uploaded " + e.TargetField.FieldName);

			// Only the Cancel event fires for this upload; UploadComplete does not.
			Upload(client, scanID, "Report", "a new report, never complete");
			// Removed so that the download below runs to completion.
			client.Progress -= cancel;

			Assert.Equal(new[] { "cancelled Report" }, events);
			// The field still holds the first upload's text.
			Assert.Equal("old report", System.Text.Encoding.UTF8.GetString(((MemoryStream)client.Download(FileOf(client, scanID, "Report")).Value).ToArray()));
		}
	}
}

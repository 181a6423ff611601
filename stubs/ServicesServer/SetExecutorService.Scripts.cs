// Stand-in for the platform's query and batch service (ISetExecutor), scripts
// (GetRelativityScriptInputs, ExecuteRelativityScript) on an artifact of the type Relativity Script
// (28) in the Store. The stand-in reads the script's Body field as XML of its own form:
//   <script><input><Constant id="term" name="Term" default="x" required="false"/>...</input>
//   <action>text with #term# where the input goes</action></script>
// Each element under <input> is an input, its element name the kind (Field, Constant, SavedSearch,
// SearchProvider, Sql), its attributes the input's (id, name, default value, required unless
// "false"). The platform runs the action (SQL) on the workspace's database, which the stand-in does
// not have: it answers a run with a status whose message is the action with the inputs put in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Exceptions;

namespace ServicesServer
{
	public partial class SetExecutorService
	{
		private const string NO_SCRIPT = "No script with ID {0} in this workspace.";
		private const string BAD_SCRIPT = "The script's body is not a script: {0}";
		private const string MISSING_INPUT = "The script's input {0} has no value.";
		private const string UNKNOWN_INPUT = "The script has no input {0}.";

		public RelativityScriptResult ExecuteRelativityScript(APIOptions apiOpt, int scriptArtifactID, List<RelativityScriptInput> inputs)
		{
			XElement script = ScriptBody(apiOpt, scriptArtifactID);
			List<RelativityScriptInputDetails> details = InputsOf(script);
			RelativityScriptInput unknown = inputs.FirstOrDefault(i => details.All(d => d.Id != i.Name));
			RelativityScriptInputDetails missing = details.FirstOrDefault(d => d.IsRequired && string.IsNullOrEmpty(ScriptInputValue(d, inputs)));
			if (unknown != null || missing != null)
			{
				return new RelativityScriptResult { Success = false, Message = unknown != null ? string.Format(UNKNOWN_INPUT, unknown.Name) : string.Format(MISSING_INPUT, missing.Id) };
			}
			string action = (string)script.Element("action") ?? string.Empty;
			foreach (RelativityScriptInputDetails input in details)
			{
				action = action.Replace("#" + input.Id + "#", ScriptInputValue(input, inputs));
			}
			return new RelativityScriptResult { Success = true, ReturnType = RelativityScriptTypeEnum.Status, Message = action };
		}

		public List<RelativityScriptInputDetails> GetRelativityScriptInputs(APIOptions apiOpt, int scriptArtifactID)
		{
			return InputsOf(ScriptBody(apiOpt, scriptArtifactID));
		}

		/// <summary>
		/// The value given for the input, else its default.
		/// </summary>
		private static string ScriptInputValue(RelativityScriptInputDetails input, List<RelativityScriptInput> inputs)
		{
			RelativityScriptInput given = inputs.FirstOrDefault(i => i.Name == input.Id);
			return given != null ? given.InputValue : input.InputValue;
		}

		/// <summary>
		/// The body of the script artifact, parsed; a missing script or one whose body is not a
		/// script is refused with the contract's fault.
		/// </summary>
		private XElement ScriptBody(APIOptions apiOpt, int scriptArtifactID)
		{
			string body;
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new RelativityScriptException(m));
				Dictionary<int, StoredArtifact> workspace = _store.Workspace(apiOpt.WorkspaceID);
				StoredArtifact script = Store.Find(workspace, scriptArtifactID, null);
				if (script == null || !Store.IsOfType(workspace, script, 28, "Relativity Script", null))
				{
					throw ScriptFault(string.Format(NO_SCRIPT, scriptArtifactID));
				}
				Field field = script.FieldFor(new Field("Body", null));
				body = field == null ? null : field.Value as string;
			}
			try
			{
				return XElement.Parse(body ?? string.Empty);
			}
			catch (XmlException e)
			{
				throw ScriptFault(string.Format(BAD_SCRIPT, e.Message));
			}
		}

		private static List<RelativityScriptInputDetails> InputsOf(XElement script)
		{
			List<RelativityScriptInputDetails> inputs = new List<RelativityScriptInputDetails>();
			foreach (XElement element in script.Elements("input").Elements())
			{
				RelativityScriptInputDetailsScriptInputType type;
				if (!Enum.TryParse(element.Name.LocalName, true, out type))
				{
					throw ScriptFault(string.Format(BAD_SCRIPT, "no input kind " + element.Name.LocalName));
				}
				inputs.Add(new RelativityScriptInputDetails
				{
					Id = (string)element.Attribute("id"),
					Name = (string)element.Attribute("name"),
					InputValue = (string)element.Attribute("default"),
					IsRequired = (string)element.Attribute("required") != "false",
					InputType = type,
					Attributes = element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value)
				});
			}
			return inputs;
		}

		private static FaultException<RelativityScriptException> ScriptFault(string message)
		{
			return new FaultException<RelativityScriptException>(new RelativityScriptException(message), message);
		}
	}
}

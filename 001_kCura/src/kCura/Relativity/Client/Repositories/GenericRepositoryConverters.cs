/*
 * Converts between typed DTO artifacts of type T and the untyped Artifact, Field, ArtifactRequest
 * and Query objects of the client API, in both directions. Going out, TypedDTOToArtifactRequest
 * flattens each field value into plain IDs, GUID lists or update-value wrappers. Coming in,
 * ArtifactToTypedDTO rebuilds typed field values. For ID lists and single IDs it picks the DTO
 * type from FieldAttribute metadata, which is read by reflection from T's properties. The
 * result-set converters wrap ArtifactToTypedDTO for read, query, write and mass results.
 * Reflection metadata is cached in static fields, one set per closed type T.
 */
using kCura.Relativity.Client.DTOs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client.DTOs.Attributes;
using System.Reflection;

namespace kCura.Relativity.Client.Repositories
{
	/// <summary>
	/// The new() constraint is what lets ArtifactToTypedDTO and ResultSetToWriteResultSet create
	/// empty T instances to fill.
	/// </summary>
	public static class GenericRepositoryConverters<T> where T : DTOs.Artifact, new()
	{
		/// <summary>
		/// Maps each FieldAttribute.FieldName to its attribute for T's properties; null until
		/// GetFieldMetadata first runs, then reused.
		/// </summary>
		static Dictionary<string, FieldAttribute> _fieldMetadataCache;
		/// <summary>
		/// T's own ArtifactAttribute, filled on the first GetArtifactMetadata call.
		/// </summary>
		static ArtifactAttribute _artifactMetadataCache;

		/// <summary>
		/// Builds the request sent for create or update. When onlyUseFieldsRequiringUpdate is true,
		/// only fields with IsUpdated set are included, so a DTO read through ArtifactToTypedDTO,
		/// which clears that flag, contributes no fields until they are marked.
		/// </summary>
		public static ArtifactRequest TypedDTOToArtifactRequest(T artifact, bool onlyUseFieldsRequiringUpdate)
		{
			var returnArtifact = new ArtifactRequest();
			returnArtifact.ArtifactID = artifact.ArtifactID;
			returnArtifact.ArtifactTypeID = artifact.ArtifactTypeID;
			returnArtifact.ArtifactTypeName = artifact.ArtifactTypeName;

			// Only the first GUID of each list is sent; an empty list leaves the request's GUID
			// unset.
			if (artifact.Guids.Any())
			{
				returnArtifact.ArtifactGuid = artifact.Guids.FirstOrDefault();
			}
			if (artifact.ArtifactTypeGuids.Any())
			{
				returnArtifact.ArtifactTypeGuid = artifact.ArtifactTypeGuids.FirstOrDefault();
			}

			IEnumerable<DTOs.FieldValue> fields = artifact.Fields;

			if (onlyUseFieldsRequiringUpdate)
			{
				fields = fields.Where(f => f.IsUpdated).ToList();
			}

			//now construct the object
			foreach (DTOs.FieldValue f in fields)
			{
				object fieldValue = f.Value;
				#region Custom RSC Conversion
				// The branches are tested in order and the first match wins. The specific list and
				// DTO types must therefore stay ahead of the generic FieldValueList<> test and the
				// catch-all DTOs.Artifact test at the end.
				if (fieldValue is MultiUserFieldValueList)
				{
					fieldValue = new MultiUpdateValue(
						((IList)fieldValue).Cast<DTOs.Artifact>().Select(a => a.ArtifactID).ToList(),
						((MultiUserFieldValueList)fieldValue).UpdateBehavior == MultiUpdateBehavior.Replace ? MultiUpdateBehavior.Replace : ((MultiUserFieldValueList)fieldValue).UpdateBehavior);
				}
				else if (fieldValue is MultiChoiceFieldValueList)
				{
					MultiChoiceUpdateValue multiChoiceValue = new MultiChoiceUpdateValue();
					// Each choice is sent by ArtifactID when that is positive, otherwise by its
					// GUID list, and a choice with neither is dropped. Example: choices with IDs
					// 1038 and 0 (with GUIDs) put 1038 in Value and the second choice's GUIDs in
					// ValueAsGuid.
					foreach (DTOs.Choice choice in ((MultiChoiceFieldValueList)fieldValue))
					{
						if (choice.ArtifactID > 0)
						{
							multiChoiceValue.Value.Add(choice.ArtifactID);
						}
						else if (choice.Guids.Any())
						{
							multiChoiceValue.ValueAsGuid.Add(choice.Guids);
						}
					}
					multiChoiceValue.Behavior = ((MultiChoiceFieldValueList)fieldValue).UpdateBehavior == MultiChoiceUpdateBehavior.Replace ? MultiChoiceUpdateBehavior.Replace : ((MultiChoiceFieldValueList)fieldValue).UpdateBehavior;
					fieldValue = multiChoiceValue;
				}
				else if (fieldValue is DTOs.Choice)
				{
					// A choice with no positive ID and no GUIDs matches neither inner test and is
					// sent as the DTO object itself.
					if (((DTOs.Choice)fieldValue).ArtifactID > 0)
					{
						fieldValue = ((DTOs.Choice)fieldValue).ArtifactID;
					}
					else if (((DTOs.Choice)fieldValue).Guids.Any())
					{
						fieldValue = ((DTOs.Choice)fieldValue).Guids;
					}
				}
				else if (fieldValue is MultiRelativityApplicationFieldValueList)
				{
					MultiRelativityApplicationUpdateValue multiRelativityApplicationValue = new MultiRelativityApplicationUpdateValue();
					// Same rule as multi-choice fields: ID first, GUIDs as fallback, entries with
					// neither left out.
					foreach (DTOs.RelativityApplication relativityApp in ((MultiRelativityApplicationFieldValueList)fieldValue))
					{
						if (relativityApp.ArtifactID > 0)
						{
							multiRelativityApplicationValue.Value.Add(relativityApp.ArtifactID);
						}
						else if (relativityApp.Guids.Any())
						{
							multiRelativityApplicationValue.ValueAsGuid.Add(relativityApp.Guids);
						}
					}
					multiRelativityApplicationValue.Behavior = ((MultiRelativityApplicationFieldValueList)fieldValue).UpdateBehavior == MultiUpdateBehavior.Replace ? MultiUpdateBehavior.Replace : ((MultiRelativityApplicationFieldValueList)fieldValue).UpdateBehavior;
					fieldValue = multiRelativityApplicationValue;
				}
				else if (fieldValue is DTOs.RelativityApplication)
				{
					if (((DTOs.RelativityApplication)fieldValue).ArtifactID > 0)
					{
						fieldValue = ((DTOs.RelativityApplication)fieldValue).ArtifactID;
					}
					else if (((DTOs.RelativityApplication)fieldValue).Guids.Any())
					{
						fieldValue = ((DTOs.RelativityApplication)fieldValue).Guids;
					}
				}
				else if (fieldValue is MultiLineStringList)
				{
					fieldValue = ((MultiLineStringList)fieldValue).ToList();
				}
				else if (fieldValue is RelationalFieldIcon)
				{
					// The icon goes out as a FileValue carrying the same data and path.
					fieldValue = new FileValue { Data = ((RelationalFieldIcon)fieldValue).Data, Path = ((RelationalFieldIcon)fieldValue).Path };
				}
				else if (fieldValue is ImportBehavior)
				{
					// The enum goes out as its underlying int.
					fieldValue = (int)fieldValue;
				}

				#endregion

				// Note: 10/7/2013 - Convert FieldValueList<Artifact> or Types that Inherit from Artifact to int array for API Usage
				else if (FindGenericTypeArguments(typeof(FieldValueList<>), fieldValue) != null)
				{
					// Any value whose class is, or derives from, a closed FieldValueList<> type is
					// reduced to its elements' ArtifactIDs; each element is cast to DTOs.Artifact.
					fieldValue = ((IList)fieldValue).Cast<DTOs.Artifact>().Select(a => a.ArtifactID).ToList();
				}
				else if (fieldValue is DTOs.ObjectType)
				{
					var objectType = (DTOs.ObjectType)fieldValue;
					// GUIDs take priority; only an object type without GUIDs is sent by its
					// DescriptorArtifactTypeID.
					if (objectType.Guids.Count > 0)
					{
						fieldValue = objectType.Guids;
					}
					else
					{
						fieldValue = objectType.DescriptorArtifactTypeID;
					}
				}
				else if (fieldValue is DTOs.Artifact) //This should be last
				{
					// Any other Artifact-derived value is sent as its ArtifactID; values matched
					// by no branch, such as strings or numbers, pass through unchanged.
					fieldValue = (fieldValue as DTOs.Artifact).ArtifactID;
				}

				// Field identity (name, ID, GUIDs, category, type) is copied as is; only Value has
				// been converted.
				returnArtifact.Fields.Add(new Field
				{
					Name = f.Name,
					Value = fieldValue,
					ArtifactGuids = f.Guids,
					ArtifactID = f.ArtifactID,
					FieldCategory = f.FieldCategory,
					FieldType = f.FieldType
				});
			}


			// A null ParentArtifact leaves ParentArtifactID at the request's default.
			if (artifact.ParentArtifact != null)
			{
				returnArtifact.ParentArtifactID = artifact.ParentArtifact.ArtifactID;
			}

			return returnArtifact;
		}

		/// <summary>
		/// Returns null for a null artifact. Otherwise it builds a fresh T and converts each field
		/// by the runtime type of its value, consulting GetFieldMetadata where a raw int or list of
		/// ints does not say which DTO type it refers to.
		/// </summary>
		public static T ArtifactToTypedDTO(Artifact artifact)
		{
			if (artifact == null)
				return null;

			T returnArtifact = new T();

			returnArtifact.ArtifactID = artifact.ArtifactID;

			returnArtifact.ArtifactTypeGuids.AddRange(artifact.ArtifactTypeGuids);
			// A missing type ID becomes 0.
			returnArtifact.ArtifactTypeID = artifact.ArtifactTypeID ?? 0;
			returnArtifact.ArtifactTypeName = artifact.ArtifactTypeName;

			//now construct the object
			foreach (Field f in artifact.Fields)
			{
				object value = f.Value;
				
				// Null values skip conversion but are still added below as fields with a null
				// value.
				if (value != null)
				{
					// Gets the element type when the value is, or derives from, a List<>; for
					// anything else listType stays null and every isListOf flag is false.
					Type[] listType = FindGenericTypeArguments(typeof(List<>), value);
					bool isListOfInt = (listType != null && listType.Length == 1 && listType[0] == typeof(int));
					bool isListOfChoice = (listType != null && listType.Length == 1 && listType[0] == typeof(Choice));
					bool isListOfObject = (listType != null && listType.Length == 1 && listType[0] == typeof(object));
					bool isListOfString = (listType != null && listType.Length == 1 && listType[0] == typeof(string));
					bool isListOfRelativityApplication = (listType != null && listType.Length == 1 && listType[0] == typeof(RelativityApplication));
					
						// A single user becomes a DTOs.User whose name, when present, is stored as
						// a "Full Name" field value.
						if (f.Value != null && f.Value is User)
						{
							var user = (User)f.Value;
							var r = new DTOs.User { ArtifactID = user.ArtifactID };
							if (user.Name != null)
							{
								r.Fields.Add(new DTOs.FieldValue("Full Name", user.Name));
							}
							value = r;
						}
						else if (isListOfInt)
						{
							List<int> ids = (List<int>)value;

							FieldAttribute fieldMetaData = null;
							// Metadata for the field name picks the DTO type. Example: IDs [5, 7]
							// on a field declared as DTOs.User become a MultiUserFieldValueList of
							// two users. Any other declared type X becomes a FieldValueList<X>,
							// built through X's int constructor.
							if (f.Name != null && GetFieldMetadata().TryGetValue(f.Name, out fieldMetaData))
							{
								Type objectType = fieldMetaData.ObjectFieldDTOType;

								if (objectType == typeof(DTOs.User))
								{
									var typedList = new DTOs.MultiUserFieldValueList();
									ids.ForEach(id => typedList.Add(new DTOs.User(id)));
									value = typedList;
								}
								else
								{
									//Dynamically build a type-safe generic list based on the attribute values
									IList fieldList = (IList)Activator.CreateInstance(
																	   typeof(FieldValueList<>).MakeGenericType(
																		new Type[] { objectType }));
									foreach (int id in ids)
									{
										fieldList.Add(Activator.CreateInstance(objectType, new object[] { id }));
									}

									value = fieldList;
								}
							}
							else if (returnArtifact is DTOs.RDO || returnArtifact is DTOs.Document)
							{
								var typedList = new DTOs.FieldValueList<DTOs.Artifact>();
								foreach (int id in ids)
								{
									typedList.Add(new DTOs.Artifact(id));
								}
								value = typedList;
							}
						}
						else if (isListOfObject)
						{
							FieldAttribute fieldMetaData = null;
							// A List<object> is converted only when metadata exists. Elements that
							// are neither ints nor a user or choice matching the declared type are
							// left out of the new list.
							if (f.Name != null && GetFieldMetadata().TryGetValue(f.Name, out fieldMetaData))
							{
								var objectType = fieldMetaData.ObjectFieldDTOType;

								//Dynamically build a type-safe generic list based on the attribute values
								IList fieldList = (IList)Activator.CreateInstance(
																typeof(FieldValueList<>).MakeGenericType(
																	 new Type[] { objectType }));

								foreach (var obj in (List<object>)value)
								{
									if (obj.GetType() == typeof(int))
									{
										fieldList.Add(Activator.CreateInstance(objectType, new object[] { (int)obj }));
									}
									else if (obj.GetType() == typeof(User) && objectType == typeof(DTOs.User))
									{
										User artifactDTO = (User)obj;
										DTOs.User user = new DTOs.User { ArtifactID = artifactDTO.ArtifactID };
										if (artifactDTO.Name != null)
										{
											user.Fields.Add(new DTOs.FieldValue("Full Name", artifactDTO.Name));
										}
										fieldList.Add(user);
									}
									else if (obj.GetType() == typeof(Choice) && objectType == typeof(DTOs.Choice))
									{
										Choice artifactDTO = (Choice)obj;
										DTOs.Choice choice = new DTOs.Choice(artifactDTO.ArtifactID);
										choice.Guids.AddRange(artifactDTO.ArtifactGuids);
										choice.Name = artifactDTO.Name;
										fieldList.Add(choice);
									}
								}

								value = fieldList;
							}
						}
						else if (isListOfChoice)
						{
							// Each choice is copied with its ID, GUIDs and name into a
							// MultiChoiceFieldValueList, keeping the list order.
							List<Choice> list = (List<Choice>)value;
							DTOs.MultiChoiceFieldValueList newList = new DTOs.MultiChoiceFieldValueList();
							for (int i = 0, count = list.Count; i < count; i++)
							{
								Choice item = list[i];
								DTOs.Choice newval = new DTOs.Choice(item.ArtifactID);
								newval.Guids.AddRange(item.ArtifactGuids);
								newval.Name = item.Name;
								newList.Add(newval);
							}

							value = newList;
						}
						else if (isListOfString)
						{
							value = new DTOs.MultiLineStringList((List<string>)value);
						}
						else if (value.GetType() == typeof(Choice))
						{
							Choice choice = (Choice)value;
							DTOs.Choice newChoice = new DTOs.Choice(choice.ArtifactID);
							newChoice.Guids.AddRange(choice.ArtifactGuids);
							newChoice.Name = choice.Name;
							value = newChoice;
						}
						else if (isListOfRelativityApplication)
						{
							// Each application is copied with its ID, GUIDs and name, as for
							// choice lists.
							List<RelativityApplication> list = (List<RelativityApplication>)value;
							DTOs.MultiRelativityApplicationFieldValueList newList = new DTOs.MultiRelativityApplicationFieldValueList();
							foreach (RelativityApplication relativityApp in list)
							{
								DTOs.RelativityApplication newval = new DTOs.RelativityApplication(relativityApp.ArtifactID);
								newval.Guids.AddRange(relativityApp.ArtifactGuids);
								newval.Name = relativityApp.Name;
								newList.Add(newval);
							}

							value = newList;
						}
						else if (value.GetType() == typeof(RelativityApplication))
						{
							RelativityApplication relativityApplication = (RelativityApplication)value;
							DTOs.RelativityApplication newRelativityApp = new DTOs.RelativityApplication(relativityApplication.ArtifactID);
							newRelativityApp.Guids.AddRange(relativityApplication.ArtifactGuids);
							newRelativityApp.Name = relativityApplication.Name;
							value = newRelativityApp;
						}
						else if (value.GetType() == typeof(int))
						{
							// ArtifactReferences
							FieldAttribute fieldMetaData = null;

							// A single int is an artifact reference. With metadata it becomes a
							// DTOs.ObjectType holding the int as DescriptorArtifactTypeID, or an
							// instance of the declared Artifact-derived type, e.g. 1015 on a user
							// field becomes new DTOs.User(1015). A declared type that is neither
							// keeps the int.
							if (f.Name != null && GetFieldMetadata().ContainsKey(f.Name))
							{


								if (GetFieldMetadata().TryGetValue(f.Name, out fieldMetaData))
								{
									Type objectType = fieldMetaData.ObjectFieldDTOType;

									//ObjectType uses an int instead of an Artifact
									if (objectType == typeof(DTOs.ObjectType))
									{
										if (value != null)
										{
											value = new DTOs.ObjectType { DescriptorArtifactTypeID = (int)value };
										}
									}
									else if (objectType != null && Inherits(objectType, typeof(DTOs.Artifact)))
									{
										value = Activator.CreateInstance(objectType, new[] { value });
									}
								}
							}
							else
							{
								// Without metadata, only SingleObject fields turn the int into a
								// DTOs.Artifact; any other int field stays a number.
								if (f.FieldType == FieldType.SingleObject)
								{
									value = new DTOs.Artifact((int)value);
								}
							}
						}
						else if (value.GetType() == typeof(string))
						{
							// A string is wrapped only when metadata declares a
							// RelationalFieldIcon, passing the string as the first constructor
							// argument and null as the second.
							if (f.Name != null && GetFieldMetadata().ContainsKey(f.Name))
							{
								FieldAttribute fieldMetaData = null;
								if (GetFieldMetadata().TryGetValue(f.Name, out fieldMetaData))
								{
									if (fieldMetaData.ObjectFieldDTOType == typeof(DTOs.RelationalFieldIcon))
									{
										value = new DTOs.RelationalFieldIcon((string)value, null);
									}
								}
							}
						}
					}

					var fieldValue = new DTOs.FieldValue();

					fieldValue.ArtifactID = f.ArtifactID;
					fieldValue.FieldCategory = f.FieldCategory;
					fieldValue.FieldType = f.FieldType;
					fieldValue.Guids.AddRange(f.ArtifactGuids);
					fieldValue.Name = f.Name;
					// A byte[] value is decoded as UTF-16 little-endian text (Encoding.Unicode);
					// every other value is stored as converted.
					fieldValue.Value = (value == null || value.GetType() != typeof(byte[])) ? value : System.Text.Encoding.Unicode.GetString((byte[])value);
					fieldValue.IsUpdated = false;
					returnArtifact.Fields.Add(fieldValue);
				}

				returnArtifact.Guids.AddRange(artifact.ArtifactGuids);

				// ParentArtifact is always set: without a parent ID it holds an artifact carrying
				// this artifact's own ID.
				if (artifact.ParentArtifactID != null)
				{
					returnArtifact.ParentArtifact = new DTOs.Artifact { ArtifactID = artifact.ParentArtifactID.Value };
				}
				else
				{
					returnArtifact.ParentArtifact = new DTOs.Artifact { ArtifactID = artifact.ArtifactID };
				}

				return returnArtifact;
			}

		private static bool Inherits(Type type, Type baseType)
		{
			// True when type is baseType or any subclass or implementer of it.
			return baseType.IsAssignableFrom(type);
		}

		/// <summary>
		/// Walks the instance's class and then its base classes, returning the type arguments of
		/// the first one built from genericType. Interfaces are not checked, and a null instance or
		/// no match returns null. Example: for a class deriving from
		/// FieldValueList&lt;DTOs.Choice&gt;, the walk reaches that base and returns [DTOs.Choice].
		/// </summary>
		private static Type[] FindGenericTypeArguments(Type genericType, object instance)
		{
			if (instance == null)
				return null;

			Type type = instance.GetType();
			while (type != null)
			{
				if (type.IsGenericType &&
					type.GetGenericTypeDefinition() == genericType)
					return type.GetGenericArguments();
				type = type.BaseType;
			}
			return null;
		}

		/// <summary>
		/// Copies the set's message and success flag, then converts each read result; a result with
		/// a null artifact gets a null Artifact.
		/// </summary>
		public static DTOs.ResultSet<T> ReadResultSetToResultSet(ReadResultSet results)
		{
			var returnResults = new DTOs.ResultSet<T>();
			returnResults.Message = results.Message;
			returnResults.Success = results.Success;

			foreach (var result in results.ReadResults)
			{
				returnResults.Results.Add(new DTOs.Result<T>
				{
					Message = result.Message,
					Success = result.Success,
					Artifact = GenericRepositoryConverters<T>.ArtifactToTypedDTO(result.Artifact)
				});
			}

			return returnResults;
		}

		public static DTOs.WriteResultSet<T> ResultSetToWriteResultSet(ResultSet results)
		{
			var returnResults = new DTOs.WriteResultSet<T>();
			returnResults.Message = results.Message;
			returnResults.Success = results.Success;
			returnResults.ResultSetType = results.ResultSetType;
			returnResults.MassOperationCount = results.MassOperationCount;

			foreach (var result in results.Results)
			{
				// A result without metadata gets an empty T rather than null.
				var writeResult = new DTOs.Result<T>
				{
					Message = result.Message,
					WarningMessages = result.WarningMessage,
					Success = result.Success,
					Artifact = result.MetaDataArtifact != null ? GenericRepositoryConverters<T>.ArtifactToTypedDTO(result.MetaDataArtifact) : new T()
				};

				//Add the Artifact ID when setting an Identifier
				if (writeResult.Artifact != null && writeResult.Artifact.ArtifactID < 1 && result.ArtifactID > 0)
				{
					// When the returned artifact has no ID (below 1) but the result carries a
					// positive one, that ID is copied in. Example: a null MetaDataArtifact and
					// ArtifactID 1040 give a new T with ArtifactID 1040.
					writeResult.Artifact.ArtifactID = result.ArtifactID;
				}

				returnResults.Results.Add(writeResult);
			}

			return returnResults;
		}

		public static DTOs.QueryResultSet<T> QueryResultToQueryResultSet(QueryResult queryResult)
		{
			var returnResults = new DTOs.QueryResultSet<T>();
			returnResults.Message = queryResult.Message;
			returnResults.QCMToken = queryResult.QCMToken;
			returnResults.QueryToken = queryResult.QueryToken;
			returnResults.Success = queryResult.Success;
			returnResults.TotalCount = queryResult.TotalCount;

			foreach (var queryArtifact in queryResult.QueryArtifacts)
			{
				// Query rows carry no per-row status, so each result is marked successful and has
				// no message.
				returnResults.Results.Add(new DTOs.Result<T> { Artifact = GenericRepositoryConverters<T>.ArtifactToTypedDTO(queryArtifact), Success = true });
			}

			return returnResults;
		}

		public static DTOs.WriteResultSet<T> MassEditResultToWriteResultSet(MassEditResult results)
		{
			var returnResults = new DTOs.WriteResultSet<T>();
			returnResults.Message = results.Message;
			returnResults.Success = results.Success;
			returnResults.MassOperationCount = results.Count;
			returnResults.ResultSetType = ResultSetType.MassEdit;
			foreach (var result in results.Results)
			{
				// Unlike ResultSetToWriteResultSet, a null MetaDataArtifact here yields a null
				// Artifact.
				returnResults.Results.Add(new DTOs.Result<T>
				{
					Message = result.Message,
					WarningMessages = result.WarningMessage,
					Success = result.Success,
					Artifact = GenericRepositoryConverters<T>.ArtifactToTypedDTO(result.MetaDataArtifact)
				});
			}
			return returnResults;
		}

		public static DTOs.WriteResultSet<T> MassCreateResultToWriteResultSet(MassCreateResult results)
		{
			var returnResults = new DTOs.WriteResultSet<T>();
			returnResults.Message = results.Message;
			returnResults.Success = results.Success;
			returnResults.MassOperationCount = results.Count;
			returnResults.ResultSetType = ResultSetType.MassCreate;
			foreach (var result in results.Results)
			{
				// Same as mass edit: a null MetaDataArtifact gives a null Artifact.
				returnResults.Results.Add(new DTOs.Result<T>
				{
					Message = result.Message,
					WarningMessages = result.WarningMessage,
					Success = result.Success,
					Artifact = GenericRepositoryConverters<T>.ArtifactToTypedDTO(result.MetaDataArtifact)
				});
			}
			return returnResults;
		}

		public static List<ArtifactRequest> TypedDTOsToArtifactRequests(List<T> artifacts, bool onlyUseFieldsRequiringUpdate)
		{
			// Applies the same field filter to every DTO and keeps the input order.
			return artifacts.Select(a => TypedDTOToArtifactRequest(a, onlyUseFieldsRequiringUpdate)).ToList();
		}

		#region " Types Conversions "

		public static Query GenericQueryToQuery(DTOs.Query<T> query)
		{
			List<Field> fields = null;

			// A null field list stays null in the Query rather than becoming empty.
			if (query.Fields != null)
			{
				fields = query.Fields.Select(f => GenericFieldToField(f)).ToList();
			}

			// The relational field is converted only when present; Condition and Sorts pass
			// through unchanged.
			return new Query
			{
				ArtifactTypeID = query.ArtifactTypeID,
				ArtifactTypeName = query.ArtifactTypeName,
				ArtifactTypeGuid = query.ArtifactTypeGuid,
				Condition = query.Condition,
				Fields = fields,
				Sorts = query.Sorts,
				RelationalField = query.RelationalField == null ? null : GenericFieldToField(query.RelationalField)
			};
		}

		private static Field GenericFieldToField(DTOs.FieldValue field)
		{
			// Copies field identity and value without converting the value.
			return new Field
			{
				ArtifactID = field.ArtifactID,
				FieldCategory = field.FieldCategory,
				FieldType = field.FieldType,
				ArtifactGuids = field.Guids,
				Name = field.Name,
				Value = field.Value
			};
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Builds the map on first use from T's public properties, counting only the first
		/// FieldAttribute found on each property, inherited ones included. Two properties with the
		/// same FieldName make Dictionary.Add throw ArgumentException, and lookups by name are
		/// case-sensitive.
		/// </summary>
		internal static Dictionary<string, FieldAttribute> GetFieldMetadata()
		{
			if (_fieldMetadataCache != null)
			{
				return _fieldMetadataCache;
			}

			var metaData = new Dictionary<string, FieldAttribute>();
			foreach (var prop in typeof(T).GetProperties())
			{
				var atts = prop.GetCustomAttributes(typeof(FieldAttribute), true);
				if (atts.Count() > 0)
				{
					var fieldMetaData = (FieldAttribute)atts.First();
					metaData.Add(fieldMetaData.FieldName, fieldMetaData);
				}

			}
			_fieldMetadataCache = metaData;

			return _fieldMetadataCache;
		}

		internal static ArtifactAttribute GetArtifactMetadata()
		{
			if (_artifactMetadataCache != null)
			{
				return _artifactMetadataCache;
			}
			// Reads the ArtifactAttribute declared on T itself (inherit is false). First throws
			// InvalidOperationException when T has none, and nothing is cached then.
			_artifactMetadataCache = (ArtifactAttribute)typeof(T).GetCustomAttributes(typeof(ArtifactAttribute), false).First();

			return _artifactMetadataCache;
		}
		#endregion
	}
}

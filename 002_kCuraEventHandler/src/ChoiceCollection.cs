/*
 * Indexes the same Choice objects two ways: by artifact ID in a HybridDictionary and by name in a
 * dictionary of lists. Add keeps both indexes in step, and each indexer reads one of them. Count,
 * CopyTo, synchronization and enumeration all go through the ID index, which is therefore the
 * authoritative membership list. Artifact IDs must be unique, while several choices may share a
 * name.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System;
using System.Collections;
namespace kCura.EventHandler
{
    /// <summary>
    /// Represents a collection of choices.
    /// </summary>
    [System.Serializable()]
    public class ChoiceCollection : ICollection
    {
        #region " Private Variables "

        private HybridDictionary _hashTableArtifactID;
        /// <summary>
        /// A list per name allows duplicates; for example, two choices named Hot give one key
        /// holding two entries.
        /// </summary>
        private Dictionary<string, List<Choice>> _listName;

        #endregion

        #region " Private Methods "

        /// <summary>
        /// Returns null rather than an empty list when no choice has that name; the match is exact
        /// and case-sensitive.
        /// </summary>
        private List<Choice> FindChoices(string name)
        {
            List<Choice> list = null;
            if (_listName.ContainsKey(name)) {
                list = _listName[name];
            }
            return list;
        }

        #endregion

        #region " Public Properties "

        /// <summary>
        /// Returns the kCura.EventHandler.Choice corresponding to the artifactID.
        /// </summary>
        /// <param name="artifactID">The artifactID of the choice you are looking for.</param>
        public Choice this[int artifactID] {
            // Returns null for an unknown artifact ID instead of throwing, which the
            // IsChoiceSelected methods of ChoiceFieldValue depend on.
            get { return (Choice)_hashTableArtifactID[artifactID]; }
        }

        /// <summary>
        /// Returns the first kCura.EventHandler.Choice object corresponding to the name provided. 
        /// This assumes you do not have multiple choices with the same name.
        /// </summary>
        /// <param name="name">The name of the choice you are looking for.</param>
        public Choice this[string name] {
            get {
                List<Choice> choices = FindChoices(name);
                // Three outcomes: no match returns null, exactly one match returns that choice,
                // and two or more matches throw, so callers with duplicate names must look up by
                // artifact ID.
                if (choices == null || choices.Count == 0) {
                    return null;
                }
                else if (choices.Count == 1) {
                    return choices[0];
                }
                else {
                    throw new Exception(string.Format("Multiple choices with the name '{0}' were found.", name));
                }
            }
        }

        #endregion

        #region " Constructors "

        /// <summary>
        /// Initializes a new instances of the ChoiceCollection class.
        /// </summary>
        public ChoiceCollection()
        {
            _hashTableArtifactID = new HybridDictionary();
            _listName = new Dictionary<string, List<Choice>>();
        }

        #endregion

        #region " Public Methods "

        /// <summary>
        /// Adds a kCura.EventHandler.Choice to the kCura.EventHandler.ChoiceCollection.
        /// </summary>
        /// <param name="choice">The choice to add.</param>
        public void Add(Choice choice)
        {
            // The ID index is written first, so a duplicate ID makes HybridDictionary.Add throw
            // before the name index is touched, and the rejected choice appears in neither index.
            _hashTableArtifactID.Add(choice.ArtifactID, choice);
            if (_listName.ContainsKey(choice.Name))
                _listName[choice.Name].Add(choice);
            else {
                var l = new List<Choice>();
                l.Add(choice);
                _listName.Add(choice.Name, l);
            }
        }

        /// <summary>
        /// Copies the elements of the kCura.EventHandler.ChoiceCollection to a one-dimensional System.Array, starting at the given index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The index in the array at which copying begins.</param>
        public void CopyTo(Array array, int index)
        {
            _hashTableArtifactID.CopyTo(array, index);
        }

        /// <summary>
        /// Returns the total number of kCura.EventHandler.Choice objects within this object.
        /// </summary>
        public int Count {
            get { return _hashTableArtifactID.Count; }
        }

        /// <summary>
        /// Gets a value indicating if the object is synchronized across threads.
        /// </summary>
        public bool IsSynchronized {
            get { return _hashTableArtifactID.IsSynchronized; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to this object.
        /// </summary>
        public object SyncRoot {
            get { return _hashTableArtifactID.SyncRoot; }
        }

        /// <summary>
        /// Returns an enumerator used to loop over the collection.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Yields the Choice values of the ID index; HybridDictionary gives no ordering
            // guarantee, so insertion order cannot be relied on.
            return _hashTableArtifactID.Values.GetEnumerator();
        }
        #endregion
    }
}

// Stands in for the Facebook SDK's GraphResult: a graph answer (an object's fields, or an error).
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    internal class GraphResult : ResultBase, IGraphResult
    {
        internal GraphResult(IDictionary<string, object> resultDictionary, string error)
            : base(resultDictionary, error, false)
        {
        }

        public IList<object> ResultList
        {
            get { return null; }
        }

        public Texture2D Texture
        {
            get { return null; }
        }
    }
}

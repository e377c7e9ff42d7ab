/*
 * A Unity component with an empty method and an empty, shared, read-only string list.
 */
using System.Collections.Generic;

public class AOTGenericReferences : UnityEngine.MonoBehaviour
{

    public void RefMethods()
    {
    }

    public static readonly IReadOnlyList<string> PatchedAOTAssemblyList = new List<string>
    {
    };
}

/*
 * Holds the environment id string and reads it from a text asset under Resources, falling back to
 * the CI id when the asset cannot be read.
 */
using UnityEngine;

public class SbsEnvironmentId
{
    private const string PATH = "Config/SbsEnvironmentId";

    public string id;

    public SbsEnvironmentId()
    {
    }

    public SbsEnvironmentId(string id) 
    {
        this.id = id;
    }

    public static SbsEnvironmentId Load()
    {
        TextAsset resource = Resources.Load<TextAsset>(PATH);
        SbsEnvironmentId environmentId;
        try
        {
            environmentId = new SbsEnvironmentId();
            // If the asset is absent, Resources.Load returns null and this dereference throws; the
            // catch turns that into the ID_CI fallback.
            environmentId.id = resource.text;
        }
        catch
        {
            environmentId = new SbsEnvironmentId(SbsEnvironment.ID_CI);
        }
        return environmentId;
    }

    public static void CreateAndSave(string id) {
    }

    public void Save() {
    }
    
}

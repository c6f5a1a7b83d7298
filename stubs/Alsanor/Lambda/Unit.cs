// Stands in for the Alsanor SDK functional helpers (Alsanor.Lambda.Data): the value that carries no information.
namespace Alsanor.Lambda.Data
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }
}

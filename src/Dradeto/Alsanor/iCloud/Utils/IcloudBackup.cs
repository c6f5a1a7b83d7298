/*
 * Provides a static Exclude entry point that takes a full file path.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Dradeto.Alsanor.iCloud.Utils
{
  public static class IcloudBackup
  {
    public static void Exclude(string fullPath)
    {
    }
  }
}

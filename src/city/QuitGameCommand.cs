/*
 * Quits the application through Unity's Application.Quit when executed.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public class QuitGameCommand : foundation.BaseCommand
    {
        public void Execute()
        {
            Application.Quit();
        }
    }
}

/*
 * Maps a scene root to the depth of its UI camera, based on the root's runtime type. The city sits
 * lowest, then the resource bar and the gameplay UI. The scroll-skip dialog and the modal
 * background follow, and the flying-icon overlay is on top.
 */
#pragma warning restore 01591
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    public static class UICameraDepthHelper {

        /// <summary>
        /// The type checks run in order and the first match wins, which matters for any root that
        /// derives from more than one listed type.
        /// </summary>
        public static int GetUICameraDepthViaSceneRoot(SceneRoot sceneRoot) {
            if (sceneRoot is CityRoot) {
                return 1;
            }
            if (sceneRoot is ResourceBarRoot) {
                return 2;
            }
            if (sceneRoot is GameplayUIRoot) {
                return 3;
            }
            if (sceneRoot is GameplayScrollSkipDialogRoot) {
                return 98;
            }
            if (sceneRoot is ModalDialogBackgroundRoot) {
                return 99;
            }
            if (sceneRoot is FlyingIconOverlayRoot) {
                return 1000;
            }
            // Unknown roots, including null, log an error and get depth 0, below every listed
            // root.
            SBDebug.LogError("Tried to get a camera depth with unknown scene root");
            return 0;
        }
    }
}

/*
 * Shows a modal dialog scene as a coroutine and waits until it is dismissed. It loads a shared
 * background scene once, loads the dialog scene additively and pushes it onto the ModalDialogModel
 * stack above the current top, suspending the dialog underneath. It then opens the dialog, waits
 * for input, pops it, closes and destroys it, and exposes the chosen action. Input is blocked
 * while opening and while closing. The single-parameter subclass uses DefaultModalUserAction.
 */
using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class ShowModalDialogCommand<TDialogRoot, TUserAction> : BaseAsyncCommand where TDialogRoot : ModalSceneRoot<TUserAction>
	{
		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public ModalDialogModel _modalDialogModel { private get; set; }

		[Inject]
		public ContextModel _contextModel { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		// After execution this will contain the "user action" that came from outside of the modal dialog
		// For example, which button was clicked
		public TUserAction UserAction { get; private set; }


		/// <summary>
		/// Returns null and logs when the context is invalid. A coroutine yielding on that null
		/// resumes a frame later without any dialog shown, and UserAction stays at its default.
		/// </summary>
		public Coroutine ExecuteAsync(Action<TDialogRoot> beforeShowCallback = null, Action<TDialogRoot> beforeDismissCallback = null)
		{
			if(!_contextModel.IsCurrentContextValid())
			{
				SBDebug.LogError("ShowModalDialogCommand when Context is invalid: " + GetType().Name, null);
				return null;
			}

			return StartCoroutine(WaitForDismissRoutine(beforeShowCallback, beforeDismissCallback));
		}


		private IEnumerator WaitForDismissRoutine(Action<TDialogRoot> beforeShowCallback = null, Action<TDialogRoot> beforeDismissCallback = null)
		{
            Type sceneRootModelType = typeof(TDialogRoot);
			string breadcrumbText = "Show Modal: " + sceneRootModelType.Name;
			SBDebug.AddBreadcrumb(breadcrumbText);

            // Held from the start of loading until Open completes, and released with this same
            // token.
            BlockInputToken blockInputToken = _blockInputEngine.LockInput(breadcrumbText);

			// <Load Modal Background>
			// Only show one at a time
			if (!_modalDialogModel.backgroundRoot)
			{
				// Loaded only when the model has none, then kept in the model and shared by all
				// stacked dialogs.
				LoadSceneAdditiveCommand<ModalDialogBackgroundRoot> loadBackgroundCommand = _commandFactory.Get<LoadSceneAdditiveCommand<ModalDialogBackgroundRoot>>();
				yield return loadBackgroundCommand.ExecuteAsync();

				_modalDialogModel.backgroundRoot = loadBackgroundCommand.LoadedSceneRoot;
				_modalDialogModel.backgroundRoot.Initialize();
			}

			// <Load the ModalSceneRoot>
			LoadSceneAdditiveCommand<TDialogRoot> loadDialogCommand = _commandFactory.Get<LoadSceneAdditiveCommand<TDialogRoot>>();
			yield return loadDialogCommand.ExecuteAsync();

			TDialogRoot root = loadDialogCommand.LoadedSceneRoot;


			// Pushed before beforeShowCallback, so the callback sees the dialog's z-index and
			// background state already applied.
			ModalDialogItem addedDialogItem = AddDialogToStack(root);

			if (beforeShowCallback != null) {
				beforeShowCallback(root);
			}

			// <Wait for user input>
			yield return root.Open();

			// Input has finished blocking at this point
			_blockInputEngine.UnlockInput(blockInputToken);

			// A dialog already dismissed during Open skips waiting for input.
			if (root.IsDismissed() == false)
			{
				yield return root.WaitForInput();
			}

			if (beforeDismissCallback != null)
			{
				beforeDismissCallback(root);
			}

			// </Wait for user input>

		
			// This must be in this command since this is the only code that can access AddedDialogItem
			BlockInputToken forCloseBlockInputToken = _blockInputEngine.LockInput("close " + breadcrumbText);
			// Popping before Close lets the dialog underneath resume, or dismiss itself, while
			// this one closes.
			RemoveDialogFromStack(addedDialogItem);

            // Dialogs flagged to dismiss on resume skip Close and are destroyed directly.
            if (root.ShouldDismissOnResume == false)
            {
                yield return root.Close();
            }

			GameObject.Destroy(root.gameObject);

			_blockInputEngine.UnlockInput( forCloseBlockInputToken );

			// after this scene will be closed so this value can be accessed outside of the dialog
			UserAction = root.userAction;
		}


		/// <summary>
		/// Suspends the current top dialog and places the new one one z-index above the model's top
		/// dialog, or at 0 when none exists. Example: a top dialog at z-index 2 gives the new one
		/// 3. Background visibility follows the new dialog's RequiresDarkBackground.
		/// </summary>
		private ModalDialogItem AddDialogToStack(TDialogRoot root)
		{
            if (_modalDialogModel.dialogStack.Count > 0)
			{
				_modalDialogModel.dialogStack[ _modalDialogModel.dialogStack.Count-1 ].root.Suspend();
			}

		    ModalDialogItem item = new ModalDialogItem
		    {
		        root = root, zIndex = _modalDialogModel.TopDialog != null ?_modalDialogModel.TopDialog.zIndex + 1 : 0,
		        name = root.GetType().Name
		    };
		    
		    _modalDialogModel.dialogStack.Add(item);

	        root.SetZIndex(item.zIndex);

            _modalDialogModel.backgroundRoot.SetVisible(root.RequiresDarkBackground);

			return item;
		}


		/// <summary>
		/// Removes the item by reference. The dialog that becomes top is either dismissed through
		/// ResumeAndDismiss, or resumed with the background set to its own RequiresDarkBackground.
		/// An empty stack hides the background.
		/// </summary>
		private void RemoveDialogFromStack(ModalDialogItem item)
		{
			_modalDialogModel.dialogStack.Remove(item);

			if (_modalDialogModel.dialogStack.Count > 0)
			{
				ModalDialogItem last = _modalDialogModel.dialogStack[ _modalDialogModel.dialogStack.Count-1 ];

                if (last.root.ShouldDismissOnResume)
                {
                    last.root.ResumeAndDismiss();
                }
                else
                {
                    _modalDialogModel.backgroundRoot.SetVisible(last.root.RequiresDarkBackground);
                    last.root.Resume();
                }
			}
			else
			{
				_modalDialogModel.backgroundRoot.SetVisible(false);
			}
		}
	}


	/// <summary>
	/// Shorthand for dialogs that report a DefaultModalUserAction.
	/// </summary>
	public class ShowModalDialogCommand<TDialogRoot> : ShowModalDialogCommand<TDialogRoot, DefaultModalUserAction> where TDialogRoot : ModalSceneRoot<DefaultModalUserAction>
	{
	}
}

using System;
using System.Windows.Forms;
using BrameNia.Utils;
using System.IO;

namespace BrameNia.GUI
{
	/// <summary>
	///     Base control for document editors.
	/// </summary>
	public class EditorControl : UserControl
	{
		#region constructor and creator
		/// <summary>
		///		Initialization
		/// </summary>
		protected EditorControl()
		{}

		/// <summary>
		///		Initialization
		/// </summary>
		/// <param name="src">
		///		File name of an existing file or NamOnPrinter, e.g. "Template on PC1.pjl"
		/// </param>
		public EditorControl(string src)
		{
			if (src != null)
			{
				// Only an existing file counts as a local source; any other non-null name,
				// including a missing file path, is taken as a name on the printer. A null src
				// leaves both fields null, so the document is new.
				if (new FileInfo(src).Exists)
					saveFile = src;
				else nameOnPrinter = src;
			}
		}

		#endregion

		#region Utilities

		#region Undo/Redo
		/// <summary>
		///     Call this from Derived class constructor after main initialization has done.
		/// </summary>
		/// <param name="state">
		///     A master document (such as a page, project, template...) that represents 
		///     a state of Visio(Drawings) in a specified time. Can cloned. Cannot be null.
		/// </param>
		protected void ActivateUndoRedo(IMonCloner state)
		{
			// Calling this again replaces the buffer, dropping the previous undo history.
			urdo = new URdoBuffer(state);
			urdo.StateChange += urdo_StateChange;
		}

		/// <summary>
		/// Any undo buffer state change marks the document unsaved, which also raises CapsChange.
		/// </summary>
		private void urdo_StateChange()
		{
			SetModified(true);
		}

		protected void FireCapsChange()
		{
			if (CapsChange != null)
				CapsChange();
		}

		/// <summary>
		///     Get existing master document
		/// </summary>
		protected virtual IMonCloner GetItem()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		///     Set new master document
		/// </summary>
		protected virtual void SetItem(IMonCloner item)
		{
			throw new NotImplementedException();
		}
		#endregion //Undo/Redo

		#endregion //Utilities

		#region Private fields
		public event LPItemEditForm.CapsChangeHangler CapsChange;

		protected URdoBuffer urdo;

		// only one should be abailable: loaded from PC or printer.
		protected string saveFile;
		protected string nameOnPrinter;
		/// <summary>
		///     The current editing item was changed but not saved.
		/// </summary>
		private bool modified;
		#endregion

		
		#region Doc oprs

		/// <summary>
		///     Collecting data for a new master document.
		/// </summary>
		public virtual void New()
		{
			Shell.NotImpelementedMsg();
		}

		public virtual void Open()
		{
			Shell.NotImpelementedMsg();
		}

		protected virtual bool Save(string fileName)
		{
			throw new NotImplementedException();
		}

		public virtual bool SaveToFile()
		{
			Shell.NotImpelementedMsg();
			return false;
		}

		public virtual void SaveOnPrinter()
		{
			Shell.NotImpelementedMsg();
		}
		#endregion //Doc oprs

		public virtual string ItemType
		{
			get { throw new NotImplementedException(); }
		}

		#region Cut&Capy, Paste

		public virtual bool CanCutCopy()
		{
			return false;
		}

		public virtual void CutSelectedItem()
		{
			Shell.NotImpelementedMsg();
		}

		/// <summary>
		///     Copy the selected shapes to clipboard.
		/// </summary>
		public virtual void CopySelectedItem()
		{
			Shell.NotImpelementedMsg();
		}

		/// <summary>
		///     Can paste
		/// </summary>
		/// <returns></returns>
		public virtual bool CanPaste()
		{
			return false;
		}

		/// <summary>
		///     Paste shapes from clipboard to some place
		/// </summary>
		public virtual void PasteFromClipboard()
		{
			Shell.NotImpelementedMsg();
		}

		#endregion //Cut&Capy, Paste

		#region UnDo/ReDo
		public bool CanUndo()
		{
			return (urdo != null) && urdo.CanUndo();
		}

		public void Undo()
		{
			// Requires ActivateUndoRedo to have run first; unlike CanUndo, this dereferences urdo
			// without a null check. The current item is handed in and the returned state replaces
			// it.
			SetItem(urdo.Undo(GetItem()));
		}

		public string UndoDescr()
		{
			if (urdo != null)
				return urdo.UndoDescr();
			return string.Empty;
		}

		public bool CanRedo()
		{
			return (urdo != null) && urdo.CanRedo();
		}

		public void Redo()
		{
			// Same precondition as Undo: urdo must be set and GetItem/SetItem overridden, or the
			// base versions throw NotImplementedException.
			SetItem(urdo.Redo(GetItem()));
		}

		public string RedoDescr()
		{
			if (urdo != null)
				return urdo.RedoDescr();
			return string.Empty;
		}
		#endregion //UnDo/ReDo

		public Control GuiControl
		{
			get { return this; }
		}

		/// <summary>
		///     Resave the existing document
		/// </summary>
		public bool Resave()
		{
			// Resave only applies to documents loaded from a local file; a printer or new document
			// has no path to write to.
			if (saveFile == null)
				throw new Exception();
			bool saved = Save(saveFile);
			if (saved)
				SetModified(false);
			return saved;
		}

		/// <summary>
		///     Document was loaded and modified - can save again.
		/// </summary>
		public bool CanResave
		{
			// False for printer and new documents even when modified, so callers should use
			// CanResave before calling Resave.
			get { return (saveFile != null) && modified; }
		}

		public bool IsModified
		{
			get { return modified; }
		}

		public string ItemName
		{
			get
			{
				if (saveFile != null)
					return saveFile;
				if (nameOnPrinter != null)
					return nameOnPrinter;
				// Shown only when neither source is set; the text goes through L._ for
				// translation.
				return L._("New");
			}
		}

		#region Other

		/// <summary>
		///     The document has been or not modified
		/// </summary>
		/// <param name="mod"></param>
		protected void SetModified(bool mod)
		{
			// Listeners are notified on every call, even when the flag does not change.
			modified = mod;
			FireCapsChange();
		}


		
		#endregion //Other
	}
}

using System;
using System.Collections.Generic;

namespace BrameNia
{
	namespace Utils
	{
		// ---------------------------------------------------------------------
		internal class Memento
		{
			public string Descr;
			public IMonCloner State;

			public Memento(string descr, IMonCloner state)
			{
				Descr = descr;
				State = state;
			}
		}

		// ---------------------------------------------------------------------
		public class URdoBuffer
		{
			public delegate void StateChangeHandler();
			private StateChangeHandler stateChange;
			public event StateChangeHandler StateChange { add { stateChange += value; } remove { stateChange -= value; } }

			private Stack<Memento> undoStack;
			private Stack<Memento> redoStack;
			private IMonCloner prevState;

			public URdoBuffer (IMonCloner state)
			{
				undoStack = new Stack<Memento>();
				redoStack = new Stack<Memento>();
				// A clone is kept so later edits to the caller's object don't alter the baseline.
				prevState = state.Clone();
			}

			public void ActionDone (IMonCloner state, string descr)
			{
				// The state saved for undo is the one from before this action, kept in prevState
				// since the last change; the state passed in becomes the new baseline.
				undoStack.Push (new Memento (descr, prevState));
				prevState = state.Clone();
				// A new action starts a new branch of history, so any redone states are dropped.
				redoStack.Clear();
				if (stateChange != null) {
					stateChange();
				}
			}

			public bool CanUndo()
			{
				return undoStack.Count > 0;
			}

			public IMonCloner Undo(IMonCloner state)
			{
				if (CanUndo()) {
					// Pop the state off the undo stack:
					var m = undoStack.Pop();

					// Save state onto the redo stack:
					redoStack.Push (new Memento (m.Descr, state.Clone()));

					// Remember for next time:
					prevState = m.State.Clone();

					// Tell them that the state changed:
					if (stateChange != null) {
						stateChange();
					}

					// Return the popped state:
					return m.State;

				} else {
					// Callers should check CanUndo first; an empty history throws here.
					throw new Exception();
				}
			}

			public bool CanRedo()
			{
				return redoStack.Count > 0;
			}

			public IMonCloner Redo(IMonCloner state)
			{
				if (CanRedo()) {
					// Pop the state off the redo stack:
					var m = redoStack.Pop();

					// Save state onto the undo stack:
					undoStack.Push (new Memento (m.Descr, state.Clone()));

					// Remember for next time:
					prevState = m.State.Clone();

					// Tell them that the state changed:
					if (stateChange != null) {
						stateChange();
					}

					// Return the popped state:
					return m.State;

				} else {
					throw new Exception();
				}
			}

			public string UndoDescr()
			{
				if (undoStack.Count > 0) {
					return undoStack.Peek().Descr;
				} else {
					// Text for when the stack is empty, passed through L._.
					return L._("No Undos");
				}
			}

			public string RedoDescr()
			{
				if (redoStack.Count > 0) {
					return redoStack.Peek().Descr;
				} else {
					return L._("No Redos");
				}
			}
		}
	}
}

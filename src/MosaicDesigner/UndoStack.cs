/*
 * Keeps a bounded history of document states, each held in a temporary file, with an index marking
 * the state now on screen. NewState makes a temp file and pushes it, which discards any redo
 * states. Undo and Redo only move the index and return the file to load. When the array is full,
 * the oldest entry is shifted out and its file deleted. At most one entry carries the saved flag,
 * so CurrentStateIsSaved tells whether the onscreen state matches the saved document.
 */
namespace MosaicDesigner
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Planar;

    class UndoStack
    {
        private Item[] stack = null;
        /// <summary>
        /// -1 means nothing has been pushed yet.
        /// </summary>
        private int iCurrIndex = -1;

        public int StackSize
        {
            get { return this.stack != null ? this.stack.Length : 0; }
        }

        private UndoStack()
        {
            // don't let them use the default ctor
        }

        public UndoStack(int n)
        {
            this.stack = new Item[n + 1];   // +1 is for the one that gets displaced during a Push
            this.iCurrIndex = -1;
        }

        public bool CanUndo
        {
            // Slot 0 holds the oldest kept state, so undo can never step below it.
            get { return this.StackSize > 0 && iCurrIndex >= 1 && this.stack[iCurrIndex - 1] != null; }
        }

        public bool CanRedo
        {
            // Redo entries are contiguous above the index because Undo only steps down one slot at
            // a time, so checking the next slot is enough.
            get { return this.StackSize > 0 && iCurrIndex >= 0 && iCurrIndex < this.StackSize-1 && this.stack[iCurrIndex + 1] != null; }
        }

        public bool IsFull
        {
            // True once the index reaches the last slot, meaning the next Push must shift out the
            // oldest entry.
            get { return this.StackSize > 0 && iCurrIndex >= this.StackSize-1;}
        }

        public void Clear()
        {
            // A failure on one entry is reported and the loop goes on with the rest, so the index
            // is still reset.
            for (int jj = 0; jj < this.StackSize; ++jj)
            {
                try
                {
                    if (this.stack[jj] != null)
                    {
                        this.stack[jj].info.Delete();
                        this.stack[jj] = null;
                    }
                }
                catch (Exception exc)
                {
                    ErrorReport.ReportException(exc, "Clear");
                }
            }
            this.iCurrIndex = -1;
        }

        public FileInfo NewState()
        {
            try
            {
                // GetTempFileName creates the file on disk; any exception here or in Push gives a
                // null result.
                string tempFilePath = Path.GetTempFileName();
                this.Push(new FileInfo(tempFilePath));
                return this.CurrentStateInfo;
            }
            catch
            {
                return null;
            }
        }

        private void Push(FileInfo info)
        {
            if (this.StackSize <= 0) throw new Exception("Stack is not allocated");

            if (this.IsFull)
            {
                // Example with 4 slots and index 3: entries shift down one, the index becomes 2
                // and slot 3 is cleared, so the new item then lands in slot 3.
                Item firstInLine = this.stack[0];

                for (int jj = 0; jj < this.StackSize-1; jj++)
                {
                    this.stack[jj] = this.stack[jj + 1];
                }
                this.iCurrIndex = this.StackSize - 2;
                this.stack[this.StackSize - 1] = null;

                // The oldest state's file is deleted only after the shift, since its slot has
                // already been overwritten.
                firstInLine.info.Delete();
            }

            // STACK CONTENTS:
            //  < 0 > == oldest
            //  < length-1 > == newest
            // iCurrIndex == index of the onscreen model
            Item newItem = new Item(info);
            // Pushing after an undo discards every redo state, the one the new entry replaces and
            // those above it, and deletes their files.
            if (this.stack[this.iCurrIndex + 1] != null) this.stack[this.iCurrIndex + 1].info.Delete();
            this.stack[this.iCurrIndex = this.iCurrIndex + 1] = newItem;
            // After the write, any leftover redo entries above the new index are deleted and
            // nulled.
            if (this.CanRedo)
            {
                for (int jj = this.iCurrIndex + 1; jj < this.StackSize; ++jj)
                {
                    if (this.stack[jj] != null)
                    {
                        this.stack[jj].info.Delete();
                        this.stack[jj] = null;
                    }
                }
            }
        }

        private Item CurrentStateItem
        {
            // Gives null rather than throwing for an unallocated stack, an index out of range or
            // an empty slot.
            get { return this.StackSize <= 0 || iCurrIndex < 0 || iCurrIndex >= this.StackSize || this.stack[iCurrIndex] == null ? null : this.stack[iCurrIndex]; }
        }

        public FileInfo CurrentStateInfo
        {
            get
            {
                Item item = this.CurrentStateItem;
                return item == null ? null : item.info;
            }
        }

        public FileInfo Undo()
        {
            if (this.CanUndo)
            {
                // Only the index moves; newer files stay for Redo until the next Push discards
                // them.
                return this.stack[this.iCurrIndex = this.iCurrIndex - 1].info;
            }
            else return null;
        }

        public FileInfo Redo()
        {
            if (this.CanRedo)
            {
                return this.stack[this.iCurrIndex = this.iCurrIndex + 1].info;
            }
            else return null;
        }

        public void MarkCurrentStateAsSaved()
        {
            Item item = this.CurrentStateItem;
            if (item != null)
            {
                // The old flag is cleared first so at most one entry is marked saved; the loop
                // stops at the first one found.
                for (int ii = 0; ii < this.StackSize; ++ii)
                {
                    if (this.stack[ii] != null && this.stack[ii].isTheSavedState)
                    {
                        this.stack[ii].isTheSavedState = false;
                        break;
                    }
                }
                item.isTheSavedState = true;
            }
        }

        public bool CurrentStateIsSaved
        {
            get
            {
                Item item = this.CurrentStateItem;
                return item != null && item.isTheSavedState;
            }
        }

        private class Item
        {
            public FileInfo info;
            public bool isTheSavedState;

            public Item(FileInfo i)
            {
                this.info = i;
                this.isTheSavedState = false;
            }
        }
    }
}

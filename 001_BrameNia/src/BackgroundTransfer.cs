/*
 * Copies a given number of bytes from one stream to another on a BackgroundWorker thread while a
 * modal progress dialog is shown. The constructor does all the work: it wires the worker's events,
 * starts the worker, blocks in ShowDialog until the completion handler hides the dialog, and then
 * rethrows any exception the worker raised. Progress reports carry the running byte count, and the
 * dialog's Total is set to the byte count too.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using BrameNia.GUI;

namespace BrameNia
{
   public class BackgroundTransfer
   {
      TransferProgressDialog tpd;
      BackgroundWorker bgWorker;

      Stream inputStream;
      Stream outputStream;
      int nBytesToTransfer;
      /// <summary>
      /// Set by TransferComplete from the worker's result and read by the constructor once
      /// ShowDialog returns.
      /// </summary>
      Exception error;

      public BackgroundTransfer(Stream input, Stream output, int bytesCount, string infoText)
      {
         bgWorker = new BackgroundWorker();
         bgWorker.DoWork += new DoWorkEventHandler(DoTransfer);
         bgWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
         bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(TransferComplete);
         bgWorker.WorkerReportsProgress = true;

         inputStream = input;
         outputStream = output;
         nBytesToTransfer = bytesCount;

         tpd = new TransferProgressDialog();
         tpd.Total = nBytesToTransfer;
         tpd.InfoText = infoText;
         // The worker must start before ShowDialog, because ShowDialog does not return until the
         // dialog is hidden.
         bgWorker.RunWorkerAsync();
         tpd.ShowDialog();
         // A read or write that failed in the worker fails the transfer for the caller too.
         if (error != null)
            throw error;
      }

      private void DoTransfer(object sender, DoWorkEventArgs e)
      {
         // Copies in 128-byte chunks and stops early if Read returns 0 at the end of the input.
         int bufferSize = 1 << 7;
         byte[] buffer = new byte[bufferSize];
         int total = 0;
         while (total < nBytesToTransfer)
         {
            int nRead = inputStream.Read(buffer, 0, bufferSize);
            if (nRead <= 0) break;
            outputStream.Write(buffer, 0, nRead);
            total += nRead;
            bgWorker.ReportProgress(total);
         }
      }

      private void ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
         // Despite the property name, the value is the byte count passed to ReportProgress, not a
         // percentage.
         tpd.Progress = e.ProgressPercentage;
      }

      /// <summary>
      /// Hiding the modal dialog ends the ShowDialog call in the constructor, which then throws
      /// the worker's error, if any.
      /// </summary>
      private void TransferComplete(object sender, RunWorkerCompletedEventArgs e)
      {
         error = e.Error;
         tpd.Hide();
      }
   }
}

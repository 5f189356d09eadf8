/*
 * Starts the Check Box Control window. With no arguments the form opens directly. With arguments,
 * ProcessArgs must first accept them: there must be exactly one, and VSCFileInfo must verify it as
 * a document file path, with each rejection reported in a stop dialog. The verified file info is
 * left in Form1's static field, and the form is not created when the check fails.
 */
using System;
using System.Windows.Forms;

namespace ChkBoxCtrl
{
    static class Program
    {
        /// <summary>
        /// Returns true only for fileOk or noZipFile; every other outcome, and any argument count
        /// other than one, returns false after a dialog.
        /// </summary>
        public static bool ProcessArgs(string[] args)
        {
            bool argsOk = false;
            // Set before the argument count is checked, so it is true even when launch is refused.
            Form1.editorLaunch = true;


            if (args.Length == 1)
            {
                // A fresh VSCFileInfo on each call; its constructor sets the fixed port file path
                // that CTClient later reads.
                Form1.vscFileInfo = new CTNet.VSCFileInfo();
                Form1.vscFileInfo.VerifyFileInfo(args[0]);

                switch (Form1.vscFileInfo.verifyResult)
                {
                    case CTNet.verifyFile.nullEmptyPath:
                        MessageBox.Show("  ChkBoxCtrl launched with arg[0] either null or empty:\n\n" +
                                        "  Launch will be aborted.",
                                        "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    case CTNet.verifyFile.nullEmptyFileName:
                        MessageBox.Show("  ChkBoxCtrl launched with a null or empty file name.\n\n" +
                                        "  Launch will be aborted.",
                                        "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    case CTNet.verifyFile.nullWorkFolder:
                        MessageBox.Show("  ChkBoxCtrl launched with a null folder.\n\n" +
                                        "  Launch will be aborted.",
                                        "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    case CTNet.verifyFile.notDocFile:
                        MessageBox.Show("  ChkBoxCtrl launched from an editor file not belonging to a\n" +
                                        "  document:\n\n" +
                                        $"  {Form1.vscFileInfo.workFolderTmp}\n\n" +
                                        "  Launch will be aborted.",
                                        "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    // Neither the .xml nor the .zip was found in the work folder or Form1.curDir,
                    // yet launch proceeds.
                    case CTNet.verifyFile.noZipFile:
                        argsOk = true;
                        break;

                    // VerifyFileInfo has already shown the exception text; this second dialog only
                    // announces the abort.
                    case CTNet.verifyFile.exception:
                        MessageBox.Show("  An exception has occurred during file verification.\n\n" +
                                        "  Launch will be aborted.",
                                        "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    case CTNet.verifyFile.fileOk:
                        argsOk = true;
                        break;

                    // Reached only by a value outside the seven named results.
                    default:
                        MessageBox.Show("  An exception has occurred during file verification.\n\n" +
                                        "  Launch will be aborted.",
                                        "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                }
            }
            else
            {
                MessageBox.Show("  Application launched with incorrect number of arguments.\n\n" +
                                $"  Expecting 1 but received {args.Length}.\n\n" +
                                "  Aborting Launch.",
                                "Check Box Control: Argument Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return argsOk;
        }


        [STAThread]
        static void Main(string[] args)
        {
            // Stays true with no arguments, so a bare start opens the form without ProcessArgs
            // running.
            bool argsOk = true;



            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length != 0)
            {
                argsOk = ProcessArgs(args);   
            }


            try
            {
                if (argsOk)
                {
                    // The same args array is passed on unchanged, even though ProcessArgs has
                    // already used args[0].
                    Application.Run(new Form1(args));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building the form or from its message loop end here with only
                // their message shown, after which Main returns.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }



        }
    }
}

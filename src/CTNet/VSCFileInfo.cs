using System;
using System.IO;
using System.Windows.Forms;

namespace CTNet
{
    /// <summary>
    /// Checks a launch path and derives the document name, folder, port-file and document-file
    /// paths from it.
    /// </summary>
    public class VSCFileInfo
    {
        public verifyFile verifyResult;

        public string launchFileTmp = null;
        public string fileNameNoExtTmp = null;
        public string workFolderTmp = null;
        public string workFileTmp = null;
        public string fileTmp = null;
        public string fileNameTmp = null;    // the .zip or .xxxyyyy.xml file
        public string portFileTmp = null;
        public bool portFileFound = false;
        public bool foundXmlFile = false;

        public VSCFileInfo()
        {
            // Fixed path for the helper's port file; ReadPortNumber later reads it whether or not
            // VerifyFileInfo found it.
            portFileTmp = @"C:\temp\CalcHelper\.calctools";
        }


        public void VerifyFileInfo(string vscItemPath)
        {
            // Starts as fileOk and is only downgraded; the fields set before a failure keep their
            // values.
            verifyResult = verifyFile.fileOk;


            try
            { 
                if (String.IsNullOrEmpty(vscItemPath))
                {
                    verifyResult = verifyFile.nullEmptyPath;
                }
                else
                {
                    // The VSC file was passed when the plugin launched from VSC
                    launchFileTmp = vscItemPath;

                    // Get the file name without drectory and extension
                    // Some files may not created by LibreOffice.
                    // Example file name:  PARA1000
                    workFileTmp = Path.GetFileName(vscItemPath);
                    if (String.IsNullOrEmpty(workFileTmp))
                    {
                        verifyResult = verifyFile.nullEmptyFileName;
                    }
                    else
                    {


                        // Only names of four letters, four digits and ".js" in any case count as
                        // document files, e.g. para1000.js.
                        if (System.Text.RegularExpressions.Regex.Match(workFileTmp.ToLower(), @"^[a-z]{4}\d{4}\.js$").Success)
                        {
                            // It's part of a document opened by editing a file in the left column Documents list
                            // or from between a pair of /* BOX-SEL-BGN:0000, ............, BOX-SEL-END:0000 */ 

                            // Get the folder: ex. C:\temp\CalcChkBox\CALC051C
                            workFolderTmp = GetFolder(vscItemPath);
                            if (!(workFolderTmp is null))
                            {

                                // Determine if the .portfile used in Connect to server exists                     
                                // In developer circumstances, it may not be created.
                                if (File.Exists(portFileTmp))
                                {
                                    // We've got everything, we don't need anything else
                                    portFileFound = true;
                                }


                                // The base file name without extension from the active text document
                                //  Ex. PARA1000
                                //  This is used to associate this document to a specific instance of the program.
                                fileNameNoExtTmp = Path.GetFileNameWithoutExtension(workFileTmp).ToUpper();


                                // Get the file name: Ex. PARA1000.xml
                                fileNameTmp = fileNameNoExtTmp + ".xml";

                                // Get the path: Ex. C:\temp\CalcHelper\PARA1000\PARA1000.xml
                                fileTmp = Path.Combine(workFolderTmp, fileNameTmp);

                                // Look for the .xml file in the left column documents folder first.
                                if (File.Exists(fileTmp))
                                {
                                    foundXmlFile = true;
                                }
                                else
                                {
                                    // Try finding the document in the root folder
                                    fileTmp = Path.Combine(ChkBoxCtrl.Form1.curDir, fileNameTmp);

                                    if (File.Exists(fileTmp))
                                    {
                                        foundXmlFile = true;
                                    }
                                    else
                                    {
                                        // Try finding a .zip version of the document, odd that it's not there


                                        // Get the file name: Ex. PARA1000.zip
                                        fileNameTmp = fileNameNoExtTmp + ".zip";

                                        // Get the path: Ex. C:\temp\CalcHelper\PARA1000\PARA1000.zip
                                        fileTmp = Path.Combine(workFolderTmp, fileNameTmp);

                                        if (!File.Exists(fileTmp))
                                        {
                                            fileTmp = Path.Combine(ChkBoxCtrl.Form1.curDir, fileNameTmp);
                                            // Only the last of the four checks sets noZipFile;
                                            // fileTmp is left pointing at the curDir ZIP path.
                                            if (!File.Exists(fileTmp))
                                            {
                                                // Tell the plugin we can't find the file
                                                verifyResult = verifyFile.noZipFile;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                verifyResult = verifyFile.nullWorkFolder;
                            }
                        }
                        else
                        {
                            // This is a standard editor document
                            verifyResult = verifyFile.notDocFile;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                verifyResult = verifyFile.exception;
                MessageBox.Show(ex.ToString(), "CTClient-VerifyFileInfo():",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// GetDirectoryName returns null for a root path, so the root itself is used instead.
        /// </summary>
        public string GetFolder(string vscItemPath)
        {
            string retVal = null;

            retVal = Path.GetDirectoryName(vscItemPath);

            if (retVal is null)
            {
                retVal = Path.GetPathRoot(vscItemPath);
            }

            return retVal;
        }

    }
}

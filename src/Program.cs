using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
namespace AmpliProgrammer
{
    /// <summary>
    /// Holds the UI language chosen at startup and looks up phrases by line in the matching file
    /// under lang\, a path relative to the working directory.
    /// </summary>
    static class Program
    {
        //  PRENDE FRASE DA FILE LINGUA
        public static string Traduci( int index, string backup)
        {
            string lineARCH;
            // Reads the file again on every call. A missing file gives backup.
            if (!File.Exists(FILE_LINGUA))
                return backup;
            using(var sr = new StreamReader(FILE_LINGUA))
            {
                
                //INDICE FRASE DA PRENDERE
                for(int i = 0; i< index; i++)
                {
                    // Skips index lines, so index 0 gives the first line. Past the end of the
                    // file, ReadLine keeps returning null.
                    sr.ReadLine();
                }

                //PRENDO LA FRASE
               lineARCH = sr.ReadLine()?.Replace(";", "\n");
               
            }//USING
         

            
               
            //-------------------------------------------
            if (lineARCH == null)//se lingua esiste
            {
                return backup;//ritorno backup
            }
            else
            {
                return lineARCH;//altrimenti  ritorno lingua
            }
            
        } //traduttore


        [STAThread]
        static void  Main(string[] args)
        {
            //IDENTIFICA LINGUA PC
             CultureInfo ci = CultureInfo.InstalledUICulture;

            //ITALIANO
            if (ci.Name.Contains("it"))
            {
                // Contains is a substring test on the culture name, so the checks run in this
                // order and the first match wins.
                FILE_LINGUA = @"lang\it.txt";
            }
            //TETESCO
            else if (ci.Name.Contains("de"))
            {
                FILE_LINGUA = @"lang\de.txt";
            }
            //FRANCESE
            else if (ci.Name.Contains("fr"))
            {
                FILE_LINGUA = @"lang\fr.txt";
            }
            else
            {
                //ENGLISH
                FILE_LINGUA = @"lang\en.txt";
            }


            //-----------------------  
           
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            //MAIN LOOP
            Application.Run(new Form1(args));

        }//MAIN

        public static string FILE_LINGUA = @"lang\en.txt";
    }//PROGRAM
}

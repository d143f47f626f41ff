/*
 * Repeatedly scans one fixed folder for SVG files, converts each one to a PNG beside it using
 * Aspose.Imaging, and then deletes the source. Main drives the loop. For each file it calls the
 * helpers in order: convert, print OK in green, delete.
 */
using Aspose.Imaging;
using Aspose.Imaging.ImageOptions;
using System;
using System.IO;

namespace autoSVGConv
{
    class Program
    {
        static void Main()
        {
            // The loop has no exit condition. Deleted files drop out of later scans.
            while (true)
            {
                // Directory path
                String directory = @"C:\xampp\htdocs\alim\public\assets\profiles\QRS";
                // File extension
                String extension = "svg";
                // Get files
                String[] files = getFilesInDirectory(directory, extension);

                // If there are no files, output to console 'No files'
                if (files == null || files.Length == 0)
                    Console.WriteLine("Sem ficheiros");
                else
                {
                    // For each file, convert it to PNG
                    foreach (String file in files)
                    {
                        // Keeps the same folder and name and only swaps the extension, for example
                        // a.svg becomes a.png.
                        String output = Path.ChangeExtension(file, "png");

                        Console.Write("\n\nA converter '" + file + "' ... ");
                        convertSVGToPng(file, output);
                        outputSucess("OK");
                        // Deleting only after the save returns leaves the source in place if
                        // conversion throws.
                        deleteFile(file);
                    }
                }
            }
        }

        private static String[] getFilesInDirectory(String directory, String extension)
        {
            // Builds a pattern such as "*.svg" and searches only the top level of the folder.
            String pesq = "*." + extension;
            String[] files = Directory.GetFiles(directory,
                                                pesq,
                                                SearchOption.TopDirectoryOnly);

            return files;
        }

        private static void convertSVGToPng(String source, String output)
        {
            using (Image image = Image.Load(source))
            {
                PngOptions options = new PngOptions();
                // Sets both axes to 160 before saving.
                options.ResolutionSettings.HorizontalResolution = 160;
                options.ResolutionSettings.VerticalResolution = 160;
                image.Save(output, options);
            }
        }
        private static void outputSucess(String message)
        {
            Console.BackgroundColor = ConsoleColor.DarkGreen;
            Console.Write(message);
            // Sets the background to black rather than restoring whatever colour was set before.
            Console.BackgroundColor = ConsoleColor.Black;
        }

        private static void deleteFile(String path)
        {
            File.Delete(path);
        }
    }
}

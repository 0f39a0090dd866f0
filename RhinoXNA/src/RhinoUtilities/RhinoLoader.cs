using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using System.Reflection;

namespace RhinoXNA.RhinoUtilities
{
    /// <summary>
    /// The Rhino Loader class is used to load your game or menus.
    /// </summary>
    public class RhinoLoader
    {
        /// <summary>
        /// Loads a list of entities from a properties file and a content file
        /// </summary>
        /// <param name="propertiesFile">A game.properties file with Key=Value pairs of Handles and full names of classes</param>
        /// <param name="fileToLoad">A file with the following structure - Handles, Handle values, Names to load, any parameters that weren't set in ClassName.cs</param>
        /// <returns></returns>
        public static List<IRhinoGraphicsComponent> GetGraphics(String propertiesFile, String fileToLoad)
        {
            // The properties file is read again on every call.
            return LoadGraphics(LoadProperties(propertiesFile), fileToLoad);
        }

        /// <summary>
        /// Loads a list of menu items from a properties file and a content file
        /// </summary>
        /// <param name="propertiesFile">A game.properties file with Key=Value pairs of Handles and full names of classes</param>
        /// <param name="fileToLoad">A file with the following structure - Handles, Handle values, Names to load, any parameters that weren't set in ClassName.cs</param>
        /// <returns></returns>
        public static List<IMenuItem> GetMenuItems(String propertiesFile, String fileToLoad)
        {
            return LoadMenuItems(LoadProperties(propertiesFile), fileToLoad);
        }

        /// <summary>
        /// Gets a Vector2 based on possible parameter options. Pay close attention, as any slight error will cause your level or menu to not load.
        /// </summary>
        /// <param name="texture">The texture used for "TBG" y coordinates, which are offsets from half the texture height</param>
        /// <param name="xPos">
        /// Screen coordinates, relative to the center, left, right, top and bottom of the title safe area. Can either get a particular
        /// final pixel, or define these coordinates as offsets by appending the character to the front of
        /// a number:
        /// "center" is the center of the safe area
        /// "C100" is 100 pixels past the center
        /// "L100" is 100 pixels to the right of the left edge, "R100" is 100 pixels to the left of the right edge
        /// "T200" is 200 pixels below the top edge, "B200" is 200 pixels above the bottom edge
        /// You can also just set, if you'd like the absolute x location or absolute y location as a number only
        /// The letters are case senstive, so ensure you are typing the correct letters
        /// </param>
        /// <param name="yPos">Screen y coordinates, same rules as above</param>
        /// <returns></returns>
        public static Vector2 GetPosition(Texture2D texture, String xPos, String yPos)
        {
            Vector2 coords = new Vector2();

            // Only "center" ignores case; the prefix letters C, L and R must be upper case, and
            // anything else is parsed as an absolute number.
            if (xPos.ToLower() == "center")
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.X;
            else if (xPos.StartsWith("C"))
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.X + float.Parse(xPos.Substring(1));
            else if (xPos.StartsWith("L"))
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Left + float.Parse(xPos.Substring(1));
            else if (xPos.StartsWith("R"))
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Right - float.Parse(xPos.Substring(1));
            else
                coords.X = float.Parse(xPos);

            if (yPos.ToLower() == "center")
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.Y;
            else if (yPos.StartsWith("C"))
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.Y + float.Parse(yPos.Substring(1));
            else if (yPos.StartsWith("B"))
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom - float.Parse(yPos.Substring(1));
            else if (yPos.StartsWith("T"))
            {
                // "TBG" must be tested before plain "T", since it also starts with T; it ignores
                // the safe area and measures from half the texture height, so "TBG10" on a
                // 64-pixel-tall texture gives 42.
                if (yPos.StartsWith("TBG"))
                    coords.Y = (texture.Height / 2) + float.Parse(yPos.Substring(3));
                else
                    coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Top + float.Parse(yPos.Substring(1));
            }
            else
                coords.Y = float.Parse(yPos);

            return coords;
        }

        /// <summary>
        /// An overload on the get position for non texture specific positions in 2D sprites (typically used for Menuitems)
        /// </summary>
        /// <param name="xPos">
        /// Screen coordinates, relative to the center, left, right, top and bottom of the title safe area. Can either get a particular
        /// final pixel, or define these coordinates as offsets by appending the character to the front of
        /// a number:
        /// "center" is the center of the safe area
        /// "C100" is 100 pixels past the center
        /// "L100" is 100 pixels to the right of the left edge, "R100" is 100 pixels to the left of the right edge
        /// "T200" is 200 pixels below the top edge, "B200" is 200 pixels above the bottom edge
        /// You can also just set, if you'd like the absolute x location or absolute y location as a number only
        /// The letters are case senstive, so ensure you are typing the correct letters
        /// </param>
        /// <param name="yPos">Screen y coordinates, same rules as above</param>
        /// <returns></returns>
        public static Vector2 GetPosition(String xPos, String yPos)
        {
            Vector2 coords = new Vector2();

            if (xPos.ToLower() == "center")
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.X;
            else if (xPos.StartsWith("C"))
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.X + float.Parse(xPos.Substring(1));
            else if (xPos.StartsWith("L"))
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Left + float.Parse(xPos.Substring(1));
            else if (xPos.StartsWith("R"))
                coords.X = RhinoXNAAdapter.Instance.SCREEN_SAFE.Right - float.Parse(xPos.Substring(1));
            else
                coords.X = float.Parse(xPos);

            if (yPos.ToLower() == "center")
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.Y;
            else if (yPos.StartsWith("C"))
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.Y + float.Parse(yPos.Substring(1));
            else if (yPos.StartsWith("B"))
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom - float.Parse(yPos.Substring(1));
            else if (yPos.StartsWith("T"))
            {
                // This overload has no texture, so a "TBG" value here fails to parse and throws.
                coords.Y = RhinoXNAAdapter.Instance.SCREEN_SAFE.Top + float.Parse(yPos.Substring(1));
            }
            else
                coords.Y = float.Parse(yPos);

            return coords;
        }
        public static Vector2 GetSourceRectSize(Texture2D texture, String width, String height)
        {
            Vector2 coords = new Vector2(0f, 0f);
            // "width" and "height" take the full texture size, which is how a row asks for the
            // whole image as its source rectangle.
            if (width.ToLower() == "width")
                coords.X = texture.Width;
            else
                coords.X = float.Parse(width);

            if (height.ToLower() == "height")
                coords.Y = texture.Height;
            else
                coords.Y = float.Parse(height);

            return coords;
        }

        private static List<IRhinoGraphicsComponent> LoadGraphics(Hashtable types, String fileToLoad)
        {
            List<IRhinoGraphicsComponent> graphics = new List<IRhinoGraphicsComponent>();

            try
            {
                // Content files are read from the Content folder under the title location.
                using (StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content\\" + fileToLoad)))
                {
                    String line = "";

                    while ((line = reader.ReadLine()) != null)
                    {
                        String[] parameters = getParameters(line);

                        // Lines starting with an apostrophe are comments; blank lines and lines of
                        // only spaces are skipped.
                        if (!parameters[0].StartsWith("'") && line.Replace(" ", "") != "")
                        {
                            // A type key missing from the properties file makes the Hashtable
                            // return null, which throws here, and the whole load then fails.
                            String type = types[parameters[0]].ToString();
                            // Types are looked up in the game's entry assembly, so classes
                            // named in properties files must live in the game.
                            Assembly _asm = Assembly.GetEntryAssembly();
                            Type _type = _asm.GetType(type);

                            // An unknown class name is skipped silently rather than raising an
                            // error.
                            if (_type != null)
                            {
                                List<String> param = new List<String>(parameters);
                                // The target class must have a public constructor that takes
                                // List<String>; it receives every field of the row, including the
                                // type key at index 0.
                                object _object = Activator.CreateInstance(_type, param);
                                // An object that is not an IRhinoGraphicsComponent is added as
                                // null.
                                graphics.Add(_object as IRhinoGraphicsComponent);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw new Exception("RhinoXNA.RhinoUtilities.RhinoLoader Error: Error Parsing Load File - Shutting Down");
            }

            return graphics;
        }

        /// <summary>
        /// Equivalent to LoadGraphics, except for the made-specific needs for loading menu items
        /// </summary>
        /// <param name="types">The handles and class names loaded from the properties file</param>
        /// <param name="fileToLoad"></param>
        /// <returns></returns>
        private static List<IMenuItem> LoadMenuItems(Hashtable types, String fileToLoad)
        {
            List<IMenuItem> menuItems = new List<IMenuItem>();

            try
            {
                using (StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content\\" + fileToLoad)))
                {
                    String line = "";

                    while ((line = reader.ReadLine()) != null)
                    {
                        String[] parameters = getParameters(line);

                        if (!parameters[0].StartsWith("'") && line.Replace(" ", "") != "")
                        {
                            String type = types[parameters[0]].ToString();
                            Assembly _asm = Assembly.GetEntryAssembly();
                            Type _type = _asm.GetType(type);

                            if (_type != null)
                            {
                                List<String> param = new List<String>(parameters);
                                object _object = Activator.CreateInstance(_type, param);
                                // A type that is not an IMenuItem is added as null.
                                menuItems.Add(_object as IMenuItem);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw new Exception("RhinoXNA.RhinoUtilies.RhinoLoader Error: Error Parsing Load File - Shutting Down");
            }

            return menuItems;
        }

        /// <summary>
        /// A simple utilty method for loading a properties file to get the name of the classes in C#,
        /// they're hashed and used throughout LoadGraphics and LoadMenuItems
        /// </summary>
        /// <param name="propertiesFile">The Content file to load that has .properties</param>
        /// <returns></returns>
        private static Hashtable LoadProperties(String propertiesFile)
        {
            Hashtable types = new Hashtable();

            try
            {
                using (StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content\\" + propertiesFile)))
                {
                    String line = "";

                    while ((line = reader.ReadLine()) != null)
                    {
                        // All spaces are removed before splitting, so neither keys nor class names
                        // can contain spaces.
                        line = line.Replace(" ", "");
                        String[] parameters = line.Split('=');
                        if (!parameters[0].StartsWith("'") && line.Replace(" ", "") != "")
                            types.Add(parameters[0], parameters[1]);

                    }
                }
            }
            catch (Exception)
            {
                throw new Exception("Error Parsing Properties File - Shutting Down");
            }

            return types;
        }

        private static String[] getParameters(String line)
        {
            // The line is split on every comma, even inside quotes, so a quoted field cannot
            // contain a comma.
            String[] parameters = line.Split(',');
            for (int i = 0; i < parameters.Length; i++)
            {

                // Quoting a field keeps its spaces, so text such as "Start Game" survives;
                // unquoted fields have all their spaces removed.
                if (parameters[i].Contains("\""))
                {
                    parameters[i] = parameters[i].Replace("\"", "");
                }
                else
                    parameters[i] = parameters[i].Replace(" ", "");

            }

            return parameters;
        }
    }
}

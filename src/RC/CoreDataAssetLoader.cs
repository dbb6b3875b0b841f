/*
 * Rebuilds five catalogue tables of CoreDataShop, one per public method, from named XML documents.
 * Each method clears its table and walks the root's child elements of one tag. It turns their
 * attributes into a data object keyed by an int id or an enum value, then logs the count when
 * debug logging is on. Three private helpers do the shared work: elements fetches the children
 * through CoreDataLoader.loadXDoc, while intAttribute and enumAttribute parse attribute text. The
 * methods share no state with each other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using RC.Currency;
using RC.DataItem;
using RC.UI;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// Fills the shop's catalogue tables from the XML files of Resources/Data.
    /// </summary>
    public static class CoreDataAssetLoader
    {
        public static void loadEquipmentAsset()
        {
            // Clearing first lets a reload replace the table rather than add to it; a parse
            // failure partway leaves the table holding only the entries read so far.
            CoreDataShop.AllEquipComplect.Clear();
            foreach (XElement element in elements("Equipment", "complect"))
            {
                // A missing id or name attribute throws NullReferenceException here, because
                // XElement.Attribute returns null for an absent attribute and .Value is then read
                // on null.
                var complect = new EquipComplect(intAttribute(element, "id"), element.Attribute("name").Value);
                foreach (XElement part in element.Elements("part"))
                {
                    complect.Parts.Add(enumAttribute<CoreDataShop.EquipmentElementType>(part, "element"), intAttribute(part, "sprite"));
                }
                // Dictionary.Add throws on a repeated key, so each complect id must be unique in
                // the file; the same holds for the keys of the other four tables.
                CoreDataShop.AllEquipComplect.Add(complect.ID, complect);
            }
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("CoreDataAssetLoader.loadEquipmentAsset : " + CoreDataShop.AllEquipComplect.Count + " loaded");
        }

        public static void loadPartsAsset()
        {
            CoreDataShop.AllParts.Clear();
            foreach (XElement element in elements("Parts", "part"))
            {
                var type = enumAttribute<CoreDataShop.PartType>(element, "type");
                CoreDataShop.AllParts.Add(type, new PartData(element.Attribute("name").Value, intAttribute(element, "icon")));
            }
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("CoreDataAssetLoader.loadPartsAsset : " + CoreDataShop.AllParts.Count + " loaded");
        }

        public static void loadTrophyTaskAsset()
        {
            CoreDataShop.AllTrophyTask.Clear();
            foreach (XElement element in elements("TrophyTasks", "task"))
            {
                var id = enumAttribute<CoreDataShop.TrophyTask>(element, "id");
                CoreDataShop.AllTrophyTask.Add(id, new BaseTrophyTask(id, element.Attribute("description").Value, new ExperienceItem(intAttribute(element, "xp"))));
            }
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("CoreDataAssetLoader.loadTrophyTaskAsset : " + CoreDataShop.AllTrophyTask.Count + " loaded");
        }

        public static void loadTrophyPackAsset()
        {
            CoreDataShop.AllTrophies.Clear();
            foreach (XElement element in elements("TrophyPacks", "trophy"))
            {
                int id = intAttribute(element, "id");
                CoreDataShop.AllTrophies.Add(id, new TrophyData(id, element.Attribute("name").Value, element.Attribute("loc").Value));
            }
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("CoreDataAssetLoader.loadTrophyPackAsset : " + CoreDataShop.AllTrophies.Count + " loaded");
        }

        public static void loadPlanetConfigAsset()
        {
            CoreDataShop.AllPlanets.Clear();
            foreach (XElement element in elements("PlanetConfig", "planet"))
            {
                int id = intAttribute(element, "id");
                // A value such as "3,12,7" becomes [3, 12, 7], keeping that order; a trailing
                // comma leaves an empty piece that fails to convert.
                List<int> levels = element.Attribute("levels").Value.Split(',').Select(level => Convert.ToInt32(level, CultureInfo.InvariantCulture)).ToList();
                CoreDataShop.AllPlanets.Add(id, new PlanetData(id, levels));
            }
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("CoreDataAssetLoader.loadPlanetConfigAsset : " + CoreDataShop.AllPlanets.Count + " loaded");
        }

        private static IEnumerable<XElement> elements(string docFileName, string tag)
        {
            // Only direct children of the root with that tag are returned, and they are enumerated
            // lazily while the caller's foreach runs.
            return CoreDataLoader.loadXDoc(docFileName).Root.Elements(tag);
        }

        private static int intAttribute(XElement element, string name)
        {
            // InvariantCulture makes parsing independent of the device's locale, so "12" gives 12
            // everywhere.
            return Convert.ToInt32(element.Attribute(name).Value, CultureInfo.InvariantCulture);
        }

        private static T enumAttribute<T>(XElement element, string name)
        {
            // Enum.Parse matches member names case-sensitively, so "cabin" gives PartType.cabin
            // but "Cabin" throws; numeric text such as "4" is also accepted.
            return (T)Enum.Parse(typeof(T), element.Attribute(name).Value);
        }
    }
}

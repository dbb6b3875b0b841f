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
            CoreDataShop.AllEquipComplect.Clear();
            foreach (XElement element in elements("Equipment", "complect"))
            {
                var complect = new EquipComplect(intAttribute(element, "id"), enumAttribute<CoreDataShop.EquipmentPackType>(element, "pack"), element.Attribute("name").Value);
                foreach (XElement part in element.Elements("part"))
                {
                    complect.Parts.Add(enumAttribute<CoreDataShop.EquipmentElementType>(part, "element"), intAttribute(part, "sprite"));
                }
                CoreDataShop.AllEquipComplect.Add(complect.ID, complect);
            }
            log("loadEquipmentAsset", CoreDataShop.AllEquipComplect.Count);
        }

        public static void loadPartsAsset()
        {
            CoreDataShop.AllParts.Clear();
            foreach (XElement element in elements("Parts", "part"))
            {
                var type = enumAttribute<CoreDataShop.PartType>(element, "type");
                CoreDataShop.AllParts.Add(type, new PartData(type, element.Attribute("name").Value, intAttribute(element, "icon")));
            }
            log("loadPartsAsset", CoreDataShop.AllParts.Count);
        }

        public static void loadTrophyTaskAsset()
        {
            CoreDataShop.AllTrophyTask.Clear();
            foreach (XElement element in elements("TrophyTasks", "task"))
            {
                var id = enumAttribute<CoreDataShop.TrophyTask>(element, "id");
                CoreDataShop.AllTrophyTask.Add(id, new BaseTrophyTask(id, element.Attribute("description").Value, new ExperienceItem(intAttribute(element, "xp"))));
            }
            log("loadTrophyTaskAsset", CoreDataShop.AllTrophyTask.Count);
        }

        public static void loadTrophyPackAsset()
        {
            CoreDataShop.AllTrophies.Clear();
            foreach (XElement element in elements("TrophyPacks", "trophy"))
            {
                var tasks = element.Attribute("tasks").Value.Split(',')
                    .Select(task => (CoreDataShop.TrophyTask)Enum.Parse(typeof(CoreDataShop.TrophyTask), task.Trim())).ToList();
                int id = intAttribute(element, "id");
                CoreDataShop.AllTrophies.Add(id, new TrophyData(id, element.Attribute("name").Value, element.Attribute("loc").Value, tasks));
            }
            log("loadTrophyPackAsset", CoreDataShop.AllTrophies.Count);
        }

        public static void loadPlanetConfigAsset()
        {
            CoreDataShop.AllPlanets.Clear();
            foreach (XElement element in elements("PlanetConfig", "planet"))
            {
                int id = intAttribute(element, "id");
                List<int> levels = element.Attribute("levels").Value.Split(',').Select(level => Convert.ToInt32(level, CultureInfo.InvariantCulture)).ToList();
                var price = new CurrencyItem(intAttribute(element, "price"), enumAttribute<CurrencyType>(element, "currency"));
                CoreDataShop.AllPlanets.Add(id, new PlanetData(id, element.Attribute("name").Value, levels, price));
            }
            log("loadPlanetConfigAsset", CoreDataShop.AllPlanets.Count);
        }

        private static IEnumerable<XElement> elements(string docFileName, string tag)
        {
            return CoreDataLoader.loadXDoc(docFileName).Root.Elements(tag);
        }

        private static int intAttribute(XElement element, string name)
        {
            return Convert.ToInt32(element.Attribute(name).Value, CultureInfo.InvariantCulture);
        }

        private static T enumAttribute<T>(XElement element, string name)
        {
            return (T)Enum.Parse(typeof(T), element.Attribute(name).Value);
        }

        private static void log(string method, int count)
        {
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataAssetLoader." + method + " : " + count + " loaded");
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FairyGUI;
using GartaZa;
using Xunit;

namespace Game.Tests
{
    public class ViewsTests
    {
        [Fact]
        public void Every_component_of_every_package_is_built_as_its_own_class_with_its_fields() => Isolated.Run(EveryComponentFitsItsClass);

        private static void EveryComponentFitsItsClass()
        {
            // Registration has to come before any CreateObject call, or the objects come back as
            // their plain FairyGUI types.
            UIManagerRegister.AutoRegisterBinder();
            var problems = new List<string>();
            var components = typeof(UIManagerRegister).Assembly.GetTypes()
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("FGUI.") && typeof(GComponent).IsAssignableFrom(t));
            foreach (var type in components)
            {
                // For example, namespace FGUI.Main gives package "Main", loaded from "FGUI/Main".
                var package = type.Namespace.Substring("FGUI.".Length);
                UIPackage.AddPackage("FGUI/" + package);
                var made = UIPackage.CreateObject(package, type.Name);
                if (made?.GetType() != type)
                {
                    problems.Add($"{type.FullName} is built as {made?.GetType().FullName ?? "nothing"}");
                    continue;
                }
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Only GObject, Controller and Transition fields are checked; other public
                    // fields may be null.
                    var isPart = typeof(GObject).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(Controller) || field.FieldType == typeof(Transition);
                    if (isPart && field.GetValue(made) == null)
                    {
                        problems.Add($"{type.FullName}.{field.Name} is not set");
                    }
                }
            }
            Assert.Empty(problems);
            // Without this floor an empty type query would pass Assert.Empty with nothing checked.
            Assert.True(components.Count() > 240);
        }
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Avalonia.Markup.Xaml;
using SelroLia.Licensing.ViewModels.Dialogs;
// ReSharper disable UnusedMember.Global

namespace SelroLia.Licensing.Views.Controls.Dialogs
{
    public class ComponentVersionsView : DialogView
    {
        public ComponentVersionsView()
        {
            InitializeComponent();
        }

        public override Task Copy()
        {
            if (DataContext is ComponentVersionsViewModel vm)
            {
                vm.CopyCommand.Execute(null);
            }
            return Task.CompletedTask;
        }

        [GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.8.0")]
        [ExcludeFromCodeCoverage]
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
        }
    }
}

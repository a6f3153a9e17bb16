/*
 * Chooses the WPF DataTemplate for a document item by testing its runtime type in turn: route,
 * area, circle and optimal-site results, then location document. The first matching test wins, so
 * a type that matches more than one test gets the earlier template. A matching template property
 * that was never set also yields null. The five template properties are assigned from outside this
 * class.
 */
using System.Windows;
using System.Windows.Controls;
using MeltaRio.Models;

namespace MeltaRio.TemplateSelector
{
    public class DocumentTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is CalcRouteDocument)
                return this.CalcRouteResultTemplate;
            if (item is CalcAreaDocument)
                return this.CalcAreaResultTemplate;
            if (item is CalcCircleDocument)
                return this.CalcCircleResultTemplate;
            if (item is CalcOptPointDocument)
                return this.CalcOptPointResultTemplate;
            else if (item is LocationDocument)
                return this.LocationDocumentTemplate;

            // Reached for a null item and for any type none of the tests above matches.
            return null;
        }

        public DataTemplate LocationDocumentTemplate
        {
            get;
            set;
        }

        public DataTemplate CalcRouteResultTemplate
        {
            get;
            set;
        }

        public DataTemplate CalcAreaResultTemplate
        {
            get;
            set;
        }

        public DataTemplate CalcCircleResultTemplate
        {
            get;
            set;
        }

        public DataTemplate CalcOptPointResultTemplate
        {
            get;
            set;
        }
    }
}

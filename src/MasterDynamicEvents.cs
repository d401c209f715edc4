/*
 * Declares two bubbling routed events whose owner is this element type. The composite controls
 * raise PrimaryRoutedEvent on themselves, so one handler on a shared ancestor can catch changes
 * from every control below it.
 */
using System.Windows;

namespace NGCompositeControls
{
    public class MasterDynamicEvents : UIElement
    {
        #region Events
        public static readonly RoutedEvent PrimaryRoutedEvent = EventManager.RegisterRoutedEvent(
         "PrimaryRouted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MasterDynamicEvents));

         /// <summary>
         /// The CLR wrapper adds handlers to this instance only, so they run when the event is
         /// raised on this element or bubbles through it.
         /// </summary>
         public event RoutedEventHandler PrimaryRouted
         {
             add { AddHandler(PrimaryRoutedEvent, value); }
             remove { RemoveHandler(PrimaryRoutedEvent, value); }
         }

         public static readonly RoutedEvent InValidParameterEvent = EventManager.RegisterRoutedEvent(
         "InValidParameter", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MasterDynamicEvents));

         public event RoutedEventHandler InValidParameter
         {
             add { AddHandler(InValidParameterEvent, value); }
             remove { RemoveHandler(InValidParameterEvent, value); }
         }
        #endregion
    }
}

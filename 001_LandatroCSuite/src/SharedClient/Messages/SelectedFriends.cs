/*
 * Carries a list of chosen friends with a SelectionMode and an optional title, which takes its
 * default when the caller omits it.
 */
using System.Collections.Generic;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
  public  class SelectedFriends
    {
       public List<SelectedFriendInfo> Items { get; private set; }
        public SelectionMode Mode { get; private set; }
        public string Title { get; private set; }

        public SelectedFriends(List<SelectedFriendInfo> selectedFriendInfo, SelectionMode mode , string title="")
        {
            Items = selectedFriendInfo;
            Mode = mode;
            Title = title;
        }

    }
}

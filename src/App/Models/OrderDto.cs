/*
 * Carries an order's id, number and product ids as plain settable properties.
 */
using System;
using System.Collections.Generic;

namespace Plugin.App.Models
{
    public class OrderDto
    {
        public Guid Id { get; set; }
        public int Number { get; set; }
        public List<Guid> Products { get; set; }
    }
}

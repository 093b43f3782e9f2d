namespace NORNELOR.Entity
{
    /// <summary>
    /// 下拉框选项，显示 Name；ID 与 Name 相同即为同一项
    /// </summary>
    public class ComBoxItem
    {
        public ComBoxItem(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            ComBoxItem item = obj as ComBoxItem;
            return item != null && item.ID == ID && item.Name == Name;
        }

        public override int GetHashCode()
        {
            return (ID + "\n" + Name).GetHashCode();
        }
    }
}
